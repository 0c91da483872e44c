namespace PrineTec.Models
{
    /// <summary>
    /// Represents the receipt payment.
    /// </summary>
    public class ReceiptPayment
    {
        /// <summary>
        /// Gets or sets the receipt payment id.
        /// </summary>
        public Guid ReceiptPaymentId { get; set; }

        /// <summary>
        /// Gets or sets the payment type id.
        /// </summary>
        public int PaymentTypeId { get; set; }

        /// <summary>
        /// the payment type code.
        /// </summary>
        public string PaymentTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the payed amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// When TaxFree, the voucher code
        /// </summary>
        public string VoucherCode { get; set; }
    }
}
