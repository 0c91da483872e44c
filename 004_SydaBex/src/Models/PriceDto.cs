/*
 * Price of one product at one store with its modification time.
 */
namespace SydaBex.Models
{
    public class PriceDto
    {
        public string StoreCode { get; set; }
        public string ProductId { get; set; }
        public decimal Price { get; set; }
        public DateTime ModifyTime { get; set; }
    }
}
