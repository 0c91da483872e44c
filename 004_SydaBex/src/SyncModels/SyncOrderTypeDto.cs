namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of OrderTypes as served by the sync endpoint.
    /// </summary>
    public class SyncOrderTypeDto
    {
        public int OrderTypeId { get; set; }
        public string Code { get; set; }
    }
}
