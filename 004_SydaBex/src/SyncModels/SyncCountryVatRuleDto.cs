namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CountryVatRules as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCountryVatRuleDto
    {
        public int CountryVatRuleId { get; set; }
        public int? CountryIdCountryId { get; set; }
    }
}
