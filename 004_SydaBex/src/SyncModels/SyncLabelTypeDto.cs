namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of LabelTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncLabelTypeDto
    {
        public int LabelTypeId { get; set; }
    }
}
