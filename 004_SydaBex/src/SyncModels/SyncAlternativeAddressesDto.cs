/*
 * Filled from an AlternativeAddresses row through SyncProfile. For each flattened name, AutoMapper
 * walks the reference and reads its key, so CompanyId.CompanyId lands in CompanyIdCompanyId. A
 * null reference leaves the nullable key null.
 */
using System;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AlternativeAddresses as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncAlternativeAddressesDto
    {
        public int AlternativeAddressId { get; set; }
        public int? CompanyIdCompanyId { get; set; }
        public int? SupplierIdCompanyId { get; set; }
        /// <summary>
        /// The contact key is a Guid, unlike the int keys of the company, supplier, country and
        /// store.
        /// </summary>
        public Guid? ContactIdContactId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string StreetName { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string RegionCode { get; set; }
        public int? CountryIdCountryId { get; set; }
        public bool RestrictedTrafficZone { get; set; }
        public bool Lift { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string StreetNumber { get; set; }
        public string ApartmentNumber { get; set; }
        public int? StoreIdStoreId { get; set; }
    }
}
