/*
 * One line of a product container: optional row number, barcode, product code and quantity.
 */
using ZalleVel.MELRATRA;
namespace SydaBex.Models
{
    public class ProductContainerDetailDto
    {
        public int? RowNumber { get; set; }
        public string Barcode { get; set; }
        public string ProductCode { get; set; }
        public decimal Quantity { get; set; }
    }
}
