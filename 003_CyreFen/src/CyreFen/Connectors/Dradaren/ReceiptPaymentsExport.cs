/*
 * Plain data row of one day's payment amount, currency and optional invoice details per store,
 * with no logic of its own.
 */
using System;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Dradaren
{
    public class ReceiptPaymentsExport
    {
        public string SapCommitente               { get; set; }
        public DateTime Day { get; set; }
        public string? PosPaymentTypeExternalCode { get; set; }
        public decimal Amount { get; set; }
        public string? InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// The internal setter lets only code in this assembly assign the store.
        /// </summary>
        public Stores StoreId { get; internal set; }
    }
}
