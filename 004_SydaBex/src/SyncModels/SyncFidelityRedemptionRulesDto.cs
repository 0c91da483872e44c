namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FidelityRedemptionRules as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncFidelityRedemptionRulesDto
    {
        public int FidelityRedemptionRuleId { get; set; }
        public int? FidelityRedemptionTypeIdFidelityRedemptionTypeId { get; set; }
        public int RequiredPoints { get; set; }
        public decimal RedemptionValue { get; set; }
    }
}
