namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of DefaultCauses as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncDefaultCauseDto
    {
        public int DefaultCauseId { get; set; }
        public int? OutCorrectionCauseIdCauseId { get; set; }
        public int? CauseIdCauseId { get; set; }
        public int? CauseId1CauseId { get; set; }
        public int? CauseId2CauseId { get; set; }
        public int? CauseId3CauseId { get; set; }
    }
}
