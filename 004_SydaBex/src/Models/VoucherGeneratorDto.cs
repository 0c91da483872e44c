namespace SydaBex.Models
{
    /// <summary>
    /// A voucher generator, identified by its id.
    /// </summary>
    public class VoucherGeneratorDto
    {
        public int VoucherGeneratorId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string CategoryCode { get; set; }
        public bool IsEnabled { get; set; }
    }
}
