namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Events as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncEventDto
    {
        public int EventId { get; set; }
        public string Name { get; set; }
    }
}
