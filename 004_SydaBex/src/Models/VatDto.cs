namespace SydaBex.Models
{
    /// <summary>
    /// A VAT code with the rate of its country VAT entry. Rate is a percentage, so 22 means 22%.
    /// </summary>
    public class VatDto
    {
        public int? VatId { get; set; }
        public string Code { get; set; }
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public decimal Rate { get; set; }
    }
}
