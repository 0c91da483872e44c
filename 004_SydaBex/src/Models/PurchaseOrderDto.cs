/*
 * Purchase order header with number, order and creation dates, optional supplier code and a row
 * list, which is not created here.
 */
namespace SydaBex.Models
{
    public class PurchaseOrderDto
    {
        public Guid PurchaseOrderId { get; set; }
        public int OrderNumber { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime CreateDate { get; set; }
        public string? SupplierCode { get; set; }
        public IList<PurchaseOrderRowDto> PurchaseOrdersDetails { get; set; }
    }
}
