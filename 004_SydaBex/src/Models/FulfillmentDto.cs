/*
 * Groups a fulfillment's id and creation time with the order detail rows it covers.
 */
namespace SydaBex.Models
{
    public class FulfillmentDto
    {
        public string FulfillmentId { get; set; }
        public DateTime CreateTime { get; set; }
        public List<OrderDetailDTO> FulfillementOrderDetails { get; set; }
    }
}
