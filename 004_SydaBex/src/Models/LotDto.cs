namespace SydaBex.Models
{
    /// <summary>
    /// A lot, kept as a season of type 0, optionally linked to a product barcode.
    /// </summary>
    public class LotDto
    {
        public int? LotId { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? SaleEndDate { get; set; }
        public string LotBarcode { get; set; }
        public string ProductBarcode { get; set; }
    }
}
