namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CustomsCodes as served by the sync endpoint.
    /// </summary>
    public class SyncCustomsCodeDto
    {
        public int CustomsCodeId { get; set; }
    }
}
