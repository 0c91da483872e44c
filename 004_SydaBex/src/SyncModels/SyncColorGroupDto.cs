namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ColorGroups as served by the sync endpoint.
    /// </summary>
    public class SyncColorGroupDto
    {
        public int ColorGroupId { get; set; }
        public string Code { get; set; }
    }
}
