namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CustomResources as served by the sync endpoint.
    /// </summary>
    public class SyncCustomResourceDto
    {
        public int CustomResourceId { get; set; }
    }
}
