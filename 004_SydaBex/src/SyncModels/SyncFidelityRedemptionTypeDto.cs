namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FidelityRedemptionTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncFidelityRedemptionTypeDto
    {
        public int FidelityRedemptionTypeId { get; set; }
    }
}
