namespace PrineTec.Models
{
    /// <summary>
    /// Represents the receipt VAT.
    /// </summary>
    public class ReceiptVat
    {
        /// <summary>
        /// Gets or sets the internal id.
        /// </summary>
        public Guid InternalId { get; set; }

        /// <summary>
        /// Gets or sets the row number.
        /// </summary>
        public int RowNumber { get; set; }

        /// <summary>
        /// Gets or sets the VAT code.
        /// </summary>
        public string VatCode { get; set; }

        /// <summary>
        /// Gets or sets the VAT rate.
        /// </summary>
        public decimal VatRate { get; set; }

        /// <summary>
        /// Gets or sets the VAT value.
        /// </summary>
        public decimal VatValue { get; set; }

        /// <summary>
        /// Gets or sets the net value including VAT.
        /// </summary>
        public decimal NetValueVatIncluded { get; set; }

        /// <summary>
        /// Gets or sets the net value excluding VAT.
        /// </summary>
        public decimal NetValueVatExcluded { get; set; }
    }
}
