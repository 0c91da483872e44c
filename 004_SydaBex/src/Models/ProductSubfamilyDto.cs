using SydaBex.Interfaces;

namespace SydaBex.Models
{
    /// <summary>
    /// Product subfamily, linked to its family by the family code.
    /// </summary>
    public class ProductSubfamilyDto : IProductAttribute
    {
        public int? ProductSubfamilyId { get; set; }
        public string Code { get; set; }
        public string ExternalId { get; set; }
        public string ExternalFamilyCode { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
    }
}
