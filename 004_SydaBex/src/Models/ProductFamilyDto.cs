using SydaBex.Interfaces;

namespace SydaBex.Models
{
    /// <summary>
    /// Product family with an optional list of its subfamilies.
    /// </summary>
    public class ProductFamilyDto : IProductAttribute
    {
        public int? ProductFamilyId { get; set; }
        public string Code { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public List<ProductSubfamilyDto> ProductSubfamilies { get; set; }
    }
}
