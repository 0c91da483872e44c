namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CountryVats as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCountryVatDto
    {
        public int CountryVatId { get; set; }
        public int? VatIdVatId { get; set; }
        public float Rate { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int? CountryIdCountryId { get; set; }
        public int FiscalPrinterDepartment { get; set; }
    }
}
