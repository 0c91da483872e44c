namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of OrderTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncOrderTypeDto
    {
        public int OrderTypeId { get; set; }
        public string Code { get; set; }
    }
}
