/*
 * Filled from a Companies row through SyncProfile, with country and type flattened to their keys.
 * The same type also carries CompanyTypes rows, which fill only the members that map from that
 * source.
 */
namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Companies as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCompanyDto
    {
        public int CompanyId { get; set; }
        public int? CountryIdCountryId { get; set; }
        public string ExternalCode { get; set; }
        public bool IsInConsignment { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// For a CompanyTypes source, this holds that type's CompanyTypeId; for a Companies source,
        /// it holds the key of the company's type reference.
        /// </summary>
        public int? TypeCompanyTypeId { get; set; }
        public string Description { get; set; }
        public string VatCode { get; set; }
        public string FiscalCode { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string RegionCode { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string IsolationLevel { get; set; }
    }
}
