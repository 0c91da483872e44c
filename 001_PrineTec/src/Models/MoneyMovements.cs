namespace PrineTec.Models
{
    /// <summary>
    /// Represents a MoneyMovements.
    /// </summary>
    public class MoneyMovements
    {
        /// <summary>
        /// Gets or sets the money movement.
        /// </summary>
        public Guid MoneyMovementId { get; set; }

        /// <summary>
        /// Gets or sets creation time.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 5 digits code from cashlogics
        /// </summary>
        public string CauseCode { get; set; }

        /// <summary>
        /// Gets or sets the paymenttype.
        /// </summary>
        public string PaymentTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public string Notes { get; set; }
    }
}
