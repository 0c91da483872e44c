/*
 * Product record with identifiers, subfamily, producer line, unit of measure, weight and volume,
 * lot flags, lifecycle times, material and styles.
 */
using ZalleVel.MELRATRA;
namespace SydaBex.Models
{
    public class ProductDto
    {
        public string? ProductId { get; set; }
        public string? ExternalId { get; set; }
        public string? Code { get;set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
        public string? Barcode { get; set; }
        public int ProductSubfamilyId { get; set; }
        public string ProductSubfamilyCode { get; set; }
        public int? ProducerLineId { get; set; }
        
        public int? UnitOfMeasureId { get; set; }
        public string UnitOfMeasureCode { get; set; }
        public decimal? WeightInGrams { get; set; }
        public int? ReorderLotSizeMultiplier { get; set; }
        public decimal? VolumeInCm3 { get; set; }
        public bool? HasLotNumber { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? UpdateTime { get; set; }
        public DateTime? EnableTime { get; set; }
        /// <summary>
        /// Material is a field rather than a property. Serializers that read only properties, such
        /// as System.Text.Json by default, leave it out.
        /// </summary>
        public string? Material;
        /// <summary>
        /// Styles is not created here, so it is null unless assigned.
        /// </summary>
        public IList<StylesOutDto> Styles { get; set; }
    }
}
