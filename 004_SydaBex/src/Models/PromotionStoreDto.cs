/*
 * Links an internal id to a store, given by both numeric id and code.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class PromotionStoreDto
    {
        public Guid InternalId { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
    }
}
