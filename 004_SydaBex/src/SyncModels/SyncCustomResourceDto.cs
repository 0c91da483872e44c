namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CustomResources as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCustomResourceDto
    {
        public int CustomResourceId { get; set; }
    }
}
