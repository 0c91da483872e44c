namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Languages as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncLanguageDto
    {
        public string LanguageId { get; set; }
        public string DisplayName { get; set; }
        public string CultureCode { get; set; }
    }
}
