/*
 * Links a store to a warehouse type, with an optional record id.
 */
namespace SydaBex.Models
{
    public class StoreWarehousesDto
    {
        public int? StoreWarehouseId { get; set; }
        public string StoreCode { get; set; }
        public string WarehouseTypeCode { get; set; }
    }
}
