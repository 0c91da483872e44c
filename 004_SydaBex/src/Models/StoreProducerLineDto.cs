/*
 * Links a store code to a producer line code.
 */
namespace SydaBex.Models
{
    public class StoreProducerLineDto
    {
        public string? StoreCode { get; set; }
        public string? ProducerLineCode { get; set; }
    }
}
