namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ClusterCategories as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncClusterCategoryDto
    {
        public int ClusterCategoryId { get; set; }
        public string Code { get; set; }
    }
}
