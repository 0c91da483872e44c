/*
 * Carries a store as plain settable properties, with no checks of its own. Ids, dates and
 * coordinates are nullable, so an absent value stays null, while IsWarehouse defaults to false.
 */
namespace SydaBex.Models
{
    /// <summary>
    /// A store with its owning company, address and brand. A null StoreId means it is matched
    /// by ExternalId or Code.
    /// </summary>
    public class StoreDto
    {
        public int? StoreId { get; set; }
        public string Code { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// These four fields flatten the owning company into the store as its id, code, name and
        /// external id.
        /// </summary>
        public int? CompanyId { get; set; }
        public string CompanyCode { get; set; }
        public string CompanyName { get; set; }
        public string CompanyExternalId { get; set; }
        public string FiscalCode { get; set; }
        public string VatCode { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string CountryCode { get; set; }
        public string RegionCode { get; set; }
        public string MacroRegionCode { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string StreetNumber { get; set; }
        public string ApartmentNumber { get; set; }
        public string PostalCode { get; set; }
        public DateTime? OpenDate { get; set; }
        public DateTime? CloseDate { get; set; }
        public string BusinessHours { get; set; }
        public bool IsWarehouse { get; set; }
        public string Notes { get; set; }
        public string BrandCode { get; set; }
        /// <summary>
        /// Decimals, so the coordinates keep their digits without the rounding of a binary
        /// floating-point type.
        /// </summary>
        public decimal? LocationLat { get; set; }
        public decimal? LocationLong { get; set; }
    }
}
