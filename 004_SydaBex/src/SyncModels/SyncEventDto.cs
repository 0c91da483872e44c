namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Events as served by the sync endpoint.
    /// </summary>
    public class SyncEventDto
    {
        public int EventId { get; set; }
        public string Name { get; set; }
    }
}
