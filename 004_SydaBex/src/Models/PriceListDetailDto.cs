namespace SydaBex.Models
{
    /// <summary>
    /// A product price in a price list, for a validity period. The product and the price list
    /// are given by id or by code.
    /// </summary>
    public class PriceListDetailDto
    {
        public int? PriceListId { get; set; }
        public string PriceListCode { get; set; }
        public string ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ExternalCode { get; set; }
        public decimal Price { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? ModifyTime { get; set; }
    }
}
