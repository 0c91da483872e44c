/*
 * Producer line record exposed through IProductAttribute. Its nullable ProducerId links it to a
 * producer.
 */
using SydaBex.Interfaces;

namespace SydaBex.Models
{
    public class ProducerLineDto : IProductAttribute
    {
        public string ExternalId { get; set; }
        public int? ProducerLineId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int? ProducerId { get; set; }
    }
}
