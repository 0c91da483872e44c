namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Materials as served by the sync endpoint.
    /// </summary>
    public class SyncMaterialDto
    {
        public int MaterialId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
