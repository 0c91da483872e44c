namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Causes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCauseDto
    {
        public int CauseId { get; set; }
        public string Name { get; set; }
        public short CauseSign { get; set; }
        public int? CauseGroupIdCauseGroupId { get; set; }
        public bool IsSystemReserved { get; set; }
        public bool IsEnabled { get; set; }
        public string RelatedEntityFilter { get; set; }
        public bool IsManualMovementAllowed { get; set; }
        public string RelatedEntityType { get; set; }
        public string ExternalCode { get; set; }
        public int? WarehouseTypeIdWarehouseTypeId { get; set; }
        public bool IsAuthorizationRequired { get; set; }
    }
}
