namespace SydaBex.Models
{
    /// <summary>
    /// A promotion with its product rows and the stores taking part.
    /// </summary>
    public class PromotionDto
    {
        public Guid InternalId { get; set; }
        public string ExternalId { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime LastUpdateTime { get; set; }
        public List<PromotionDetailDto> PromotionDetails { get; set; }
        public List<PromotionStoreDto> PromotionStores { get; set; }
    }
}
