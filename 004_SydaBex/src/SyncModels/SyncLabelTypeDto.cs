namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of LabelTypes as served by the sync endpoint.
    /// </summary>
    public class SyncLabelTypeDto
    {
        public int LabelTypeId { get; set; }
    }
}
