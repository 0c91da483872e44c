namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Countries as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCountryDto
    {
        public int CountryId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public byte[] FlagPhoto { get; set; }
        public string CurrencyIdCurrencyId { get; set; }
        public string LanguageIdLanguageId { get; set; }
        public string CodeISO3 { get; set; }
        public string CodeISO2 { get; set; }
        public int NumericCode { get; set; }
        public bool IsUE { get; set; }
    }
}
