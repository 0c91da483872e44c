namespace PrineTec.Models
{
    /// <summary>
    /// Represents the discounts on the receipt
    /// </summary>
    public class ReceiptDiscount
    {
        /// <summary>
        /// Gets or sets the receipt discount id.
        /// </summary>
        public Guid ReceiptDiscoutId { get; set; }

        /// <summary>
        /// Gets or sets the discount cause id.
        /// </summary>
        public int DiscountCauseId { get; set; }

        /// <summary>
        /// Gets or sets the discount cause code.
        /// </summary>
        public string DiscountCauseCode { get; set; }

        /// <summary>
        /// Gets or sets the discount value.
        /// </summary>
        public decimal DiscountValue { get; set; }

        /// <summary>
        /// Gets or sets the discount percentage.
        /// </summary>
        public decimal DiscountPercentage { get; set; }

        /// <summary>
        /// Gets or sets the fidelity points used.
        /// </summary>
        public int FidelityPointsUsed { get; set; }

        /// <summary>
        /// Gets or sets the voucher code.
        /// </summary>
        public string VoucherCode { get; set; }
    }
}
