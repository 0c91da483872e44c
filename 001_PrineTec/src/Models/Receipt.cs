namespace PrineTec.Models
{
    /// <summary>
    /// Represents a receipt.
    /// </summary>
    public class Receipt
    {
        /// <summary>
        /// Gets or sets the receipt id.
        /// </summary>
        public Guid ReceiptId { get; set; }

        /// <summary>
        /// Gets or sets the store id.
        /// </summary>
        public int StoreId { get; set; }

        /// <summary>
        /// Gets or sets the store code.
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// Gets or sets the cash register.
        /// </summary>
        public int CashRegister { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Gets or sets the receipt number.
        /// </summary>
        public int ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the amount including VAT.
        /// </summary>
        public decimal AmountVatIncluded { get; set; }

        /// <summary>
        /// Gets or sets the discount value.
        /// </summary>
        public decimal? DiscountValue { get; set; }

        /// <summary>
        /// Gets or sets the transaction sign.
        /// </summary>
        // Normal valid values are 1 or -1
        // For example with value -1, sales will be subtracted instead added.
        public int? TransactionSign { get; set; }

        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        public Guid? ContactId { get; set; }

        /// <summary>
        /// Gets or sets the invoice id.
        /// </summary>
        public Guid? InvoiceId { get; set; }

        /// <summary>
        /// Gets or sets the invoice number.
        /// </summary>
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Gets or sets the invoice date.
        /// </summary>
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Gets or sets the invoice contact id.
        /// </summary>
        public Guid? InvoiceContactId { get; set; }

        /// <summary>
        /// Gets or sets the receipt type.
        /// V - Sales, R - Refund, C - Customer order
        /// </summary>
        public char ReceiptType { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets the fiscal printer receipt number.
        /// </summary>
        public int? FiscalPrinterReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the fiscal printer Z report number.
        /// </summary>
        public int? FiscalPrinterZReportNumber { get; set; }

        /// <summary>
        /// Gets or sets the fiscal printer serial number.
        /// </summary>
        public string FiscalPrinterSerialNumber { get; set; }

        /// <summary>
        /// Represents a list of payments on the receipt
        /// </summary>
        public IList<ReceiptPayment> Payments { get; set; }

        /// <summary>
        /// Represents a list of discounts on the receipt
        /// </summary>
        public IList<ReceiptDiscount> Discounts { get; set; }

        /// <summary>
        /// Represents a list of rows on the receipt
        /// </summary>
        public IList<ReceiptRow> Rows { get; set; }

        /// <summary>
        /// Represents a list of vat values on the receipt
        /// </summary>
        public IList<ReceiptVat> Vats { get; set; }
    }
}
