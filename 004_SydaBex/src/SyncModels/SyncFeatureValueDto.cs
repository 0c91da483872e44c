namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FeatureValues as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncFeatureValueDto
    {
        public int FeatureValueId { get; set; }
        public int? FeatureIdFeatureId { get; set; }
        public string Value { get; set; }
        public int SortIndex { get; set; }
        public string Code { get; set; }
    }
}
