/*
 * Producer record exposed through IProductAttribute, optionally carrying its producer lines as
 * nested items.
 */
using SydaBex.Interfaces;

namespace SydaBex.Models
{
    public class ProducerDto : IProductAttribute
    {
        public int? ProducerId { get; set; }
        public string? ExternalId { get; set; }
        public string Name { get; set; }
        public List<ProducerLineDto>? ProducerLines { get; set; }
    }
}
