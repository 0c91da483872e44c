namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Features as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncFeatureDto
    {
        public int FeatureId { get; set; }
        public int? ProductFamilyIdProductFamilyId { get; set; }
        public int? ProductSubfamilyIdProductSubfamilyId { get; set; }
        public string Name { get; set; }
        public string EditorType { get; set; }
        public bool IsVisible { get; set; }
        public bool IsRequired { get; set; }
        public int DefaultValueId { get; set; }
        public int SortIndex { get; set; }
        public string Code { get; set; }
    }
}
