/*
 * Holds one VAT line of a receipt: the VAT code and rate, the tax amount, and the net total with
 * and without VAT.
 */
using System;

namespace SydaBex.Models
{
    public class ReceiptVatDto
    {
        public Guid InternalId { get; set; }
        public int RowNumber { get; set; }
        public string VatCode { get; set; }
        public decimal VatRate { get; set; }
        public decimal VatValue { get; set; }

        public decimal NetValueVatIncluded { get; set; }
        public decimal NetValueVatExcluded { get; set; }
    }
}
