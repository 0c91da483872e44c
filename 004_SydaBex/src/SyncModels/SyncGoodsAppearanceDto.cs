namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of GoodsAppearances as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncGoodsAppearanceDto
    {
        public int GoodsAppearanceId { get; set; }
    }
}
