namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AttachmentTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncAttachmentTypeDto
    {
        public int AttachmentTypeId { get; set; }
    }
}
