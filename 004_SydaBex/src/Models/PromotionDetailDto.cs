namespace SydaBex.Models
{
    /// <summary>
    /// A product row of a promotion: list price, promotional price and discount percentage.
    /// </summary>
    public class PromotionDetailDto
    {
        public Guid InternalId { get; set; }
        public string RowNumber { get; set; }
        public string ProductCode { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal DiscountedPrice { get; set; }
        public decimal DiscountPercentage { get; set; }
    }
}
