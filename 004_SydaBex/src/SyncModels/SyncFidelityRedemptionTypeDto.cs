namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FidelityRedemptionTypes as served by the sync endpoint.
    /// </summary>
    public class SyncFidelityRedemptionTypeDto
    {
        public int FidelityRedemptionTypeId { get; set; }
    }
}
