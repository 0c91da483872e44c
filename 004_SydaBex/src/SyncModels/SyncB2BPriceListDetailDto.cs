namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of B2BPriceListDetails as served by the sync endpoint.
    /// </summary>
    public class SyncB2BPriceListDetailDto
    {
        public int B2BPriceListDetailId { get; set; }
    }
}
