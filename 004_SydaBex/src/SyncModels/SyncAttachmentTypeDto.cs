namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of AttachmentTypes as served by the sync endpoint.
    /// </summary>
    public class SyncAttachmentTypeDto
    {
        public int AttachmentTypeId { get; set; }
    }
}
