/*
 * Filled from a CauseGroups row through SyncProfile by matching member names.
 */
namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CauseGroups as served by the sync endpoint.
    /// </summary>
    public class SyncCauseGroupDto
    {
        public int CauseGroupId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// One short per stock kind (commercial, available, not available, defective, reserved,
        /// transit, wrecked), each copied as is.
        /// </summary>
        public short CommercialStockSign { get; set; }
        public short AvailableStockSign { get; set; }
        public short NotAvailableStockSign { get; set; }
        public short DefectiveStockSign { get; set; }
        public short ReservedStockSign { get; set; }
        public short TransitStockSign { get; set; }
        public short WreckedStockSign { get; set; }
    }
}
