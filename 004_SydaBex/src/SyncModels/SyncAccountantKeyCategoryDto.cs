namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AccountantKeysCategories as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncAccountantKeyCategoryDto
    {
        public int AccountantKeyCategoryId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
