namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ContactClusters as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncContactClusterDto
    {
        public int ContactClusterId { get; set; }
        public string Name { get; set; }
        public string Notes { get; set; }
        public int? ClusterCategoryIdClusterCategoryId { get; set; }
        public string Code { get; set; }
        public bool IsActive { get; set; }
    }
}
