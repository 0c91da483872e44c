/*
 * External id and name pair exposed through IProductAttribute.
 */
using SydaBex.Interfaces;

namespace SydaBex.Models
{
    public class ProductAttribute5Dto : IProductAttribute
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
      
    }
}
