/*
 * Carries one payment amount per store, day and payment type, together with invoice number, date
 * and currency. It has no CSV attributes, and StoreId can be set only from within its assembly.
 */
using ZalleVel.MELRATRA;
using System;

namespace CyreFen.Connectors.Dradaren.Models {
  public class ReceiptPaymentsExport {
    public string SapCommitente { get; set; }
    public DateTime Day { get; set; }
    public string PosPaymentTypeExternalCode { get; set; }
    public decimal Amount { get; set; }
    public string InvoiceNumber { get; set; }
    public DateTime? InvoiceDate { get; set; }
    public string Currency { get; set; }
    public Stores StoreId { get; internal set; }
  }
}
