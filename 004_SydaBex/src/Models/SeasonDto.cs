using SydaBex.Interfaces;

namespace SydaBex.Models
{
    /// <summary>
    /// A season, identified by external id; a null SeasonType is saved as 1.
    /// </summary>
    public class SeasonDto : IProductAttribute
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? SeasonType { get; set; }
        public short Year { get; set; }
    }
}
