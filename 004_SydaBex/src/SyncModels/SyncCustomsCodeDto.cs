namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CustomsCodes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCustomsCodeDto
    {
        public int CustomsCodeId { get; set; }
    }
}
