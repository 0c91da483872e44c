namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Materials as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncMaterialDto
    {
        public int MaterialId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
