namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Colors as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncColorDto
    {
        public int ColorId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int? ColorGroupIdColorGroupId { get; set; }
        public string ExternalCode { get; set; }
    }
}
