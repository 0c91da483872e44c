using System;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of B2BPriceLists as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncB2BPriceListDto
    {
        public int B2BPriceListId { get; set; }
        public Guid? DestinationContactIdContactId { get; set; }
    }
}
