namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Carriers as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCarrierDto
    {
        public int CarrierId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Adress { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public int? CountryIdCountryId { get; set; }
        public int? CompanyIdCompanyId { get; set; }
        public string ExternalCode { get; set; }
    }
}
