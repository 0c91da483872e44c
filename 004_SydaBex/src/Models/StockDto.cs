/*
 * Stock record for a product barcode and lot at a store and warehouse type. It splits stock into
 * available, reserved, in-transit and defective integer quantities and carries the last modify
 * time.
 */
using System;

namespace SydaBex.Models
{
    public class StockDto
    {
        public string ProductCode { get; set; }
        public string StoreCode { get; set; }
        public int AvailableQuantity { get; set; }
        public string Barcode { get; set; }
        public string LotCode { get; set; }
        public DateTime ModifyTime { get; set; }
        public string WarehouseType { get; set; }
        public int ReservedQuantity { get; set; }
        public int TransitQuantity { get; set; }
        public int DefectiveQuantity { get; set; }
    }
}
