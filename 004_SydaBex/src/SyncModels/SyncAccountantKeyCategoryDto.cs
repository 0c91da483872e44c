namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AccountantKeysCategories as served by the sync endpoint.
    /// </summary>
    public class SyncAccountantKeyCategoryDto
    {
        public int AccountantKeyCategoryId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
