namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Languages as served by the sync endpoint.
    /// </summary>
    public class SyncLanguageDto
    {
        public string LanguageId { get; set; }
        public string DisplayName { get; set; }
        public string CultureCode { get; set; }
    }
}
