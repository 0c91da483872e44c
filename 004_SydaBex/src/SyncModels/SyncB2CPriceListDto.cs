using System;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of B2CPriceLists as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncB2CPriceListDto
    {
        public int B2CPriceListId { get; set; }
        public int? PriceListIdPriceListId { get; set; }
        public int? StoreIdStoreId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string ExternalCode { get; set; }
        public string Notes { get; set; }
    }
}
