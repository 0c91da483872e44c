namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of GoodsAppearances as served by the sync endpoint.
    /// </summary>
    public class SyncGoodsAppearanceDto
    {
        public int GoodsAppearanceId { get; set; }
    }
}
