/*
 * Full receipt record: store and register, number, VAT-inclusive amount and VAT flag, discount,
 * transaction sign, and contact and invoice references. It also holds the cashier, receipt type,
 * fiscal printer data, and lists of payments, discounts, rows and VAT lines.
 */
using ZalleVel.MELRATRA;
namespace SydaBex.Models
{
    public class ReceiptDto
    {
        public Guid ReceiptId { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
        public int CashRegister { get; set; }
        public DateTime CreateTime { get; set; }
        public int ReceiptNumber { get; set; }
        public decimal AmountVatIncluded { get; set; }
        public bool ApplyVat { get; set; }
        public decimal? DiscountValue { get; set; }
        /// <summary>
        /// FidelityTransactionDto reads fields with these names from Receipts. It treats
        /// ReceiptType 'V' and 'P' specially and a sign of -1 as a return.
        /// </summary>
        public int? TransactionSign { get; set; }
        public Guid? ContactId { get; set; }
        public Guid? InvoiceId { get; set; }
        public string? InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public Guid? InvoiceContactId { get; set; }
        public Guid? CashierUserId { get; set; }
        public char ReceiptType { get; set; }
        public string Notes { get; set; }
        public int? FiscalPrinterReceiptNumber { get; set; }
        public int? FiscalPrinterZReportNumber { get; set; }
        public string FiscalPrinterSerialNumber { get; set; }
        public string? FiscalCode { get; set; }
        public string ReceiptFiscalNumber { get; set; }
        public DateTime? ReceivedTime { get; set; }
        public string? TaxFreeDocumentId { get; set; }
        /// <summary>
        /// None of the four lists is created here, so each is null unless assigned.
        /// </summary>
        public IList<ReceiptPaymentDto> Payments { get; set; }
        public IList<ReceiptDiscountDto> Discounts { get; set; }
        public IList<ReceiptRowDto> Rows { get; set; }
        public IList<ReceiptVatDto> Vats { get; set; }
    }

}
