/*
 * Carries a supplier's identity, tax codes, address and contacts as plain properties. CompanyId is
 * nullable so it can be left unset, and IsInConsignment is false unless set.
 */
namespace SydaBex.Models
{
    /// <summary>
    /// A supplier, that is a company of type SUP.
    /// </summary>
    public class SupplierDto
    {
        public int? CompanyId { get; set; }
        public string Code { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string VatCode { get; set; }
        public string FiscalCode { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string RegionCode { get; set; }
        public string CountryISO { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public bool IsInConsignment { get; set; }
    }
}
