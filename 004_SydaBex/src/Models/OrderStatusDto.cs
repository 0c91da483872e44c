/*
 * Pairs an order's external code with a status string.
 */
namespace SydaBex.Models
{
    public class OrderStatusDto
    {
        public string ExternalCode { get; set; }
        public string Status { get; set; }
    }
}
