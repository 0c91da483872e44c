/*
 * One purchase order row: row number, barcode, quantity and optional product code.
 */
namespace SydaBex.Models
{
    public class PurchaseOrderRowDto
    {
        public int RowNumber { get; set; }
        public string Barcode { get; set; }
        public decimal Quantity { get; set; }
        public string? ProductCode { get; set; }
    }
}
