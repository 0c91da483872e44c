namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ClusterCategories as served by the sync endpoint.
    /// </summary>
    public class SyncClusterCategoryDto
    {
        public int ClusterCategoryId { get; set; }
        public string Code { get; set; }
    }
}
