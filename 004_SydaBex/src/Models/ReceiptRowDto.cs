/*
 * Carries one receipt line: the item identified by barcode, product, style and size codes, its
 * quantity, gross and net values with VAT data, and the discounts applied to it. Each discount is
 * a nested ReceiptRowDiscount. The class only stores these values and computes nothing from them.
 */
using ZalleVel;
using System;
using System.Collections.Generic;

namespace SydaBex.Models
{
    public class ReceiptRowDto
    {
        public Guid ReceiptRowId { get; set; }
        public int RowIndex { get; set; }
        public string Barcode { get; set; }
        public decimal Quantity { get; set; }
        public string ProductId { get; set; }
        public string ProductCode { get; set; }
        public int StyleId { get; set; }
        public string StyleCode { get; set; }
        public string SizeCode { get; set; }
        public decimal GrossUnitValueVatIncluded { get; set; }
        public decimal RowDiscountValue { get; set; }
        public decimal NetRowValueVatIncluded { get; set; }
        public string VatCode { get; set; }
        /// <summary>
        /// VatRate is a float, while every monetary value in the row is a decimal.
        /// </summary>
        public float VatRate { get; set; }
        public decimal NetUnitValueVatExcluded { get; set; }
        public decimal NetUnitValueVatIncluded { get; set; }
        public string CurrencyId { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// The discount list is null until it is assigned.
        /// </summary>
        public IList<ReceiptRowDiscount> Discounts { get; set; }
        public string ProductFamilyCode { get; set; }
        public string ProductSubfamilyCode { get; set; }
        public bool IsGiftCard { get; set; }
        public int? CreateCompanyId { get; set; }
        public string? ProductTypeCode { get; set; }
        /// <summary>
        /// One discount on the row, given as a value with an optional percentage and tied to a
        /// cause code. Where set, it also carries a voucher code or promotion id, and
        /// IsDistributedDiscount marks discounts flagged as distributed.
        /// </summary>
        public class ReceiptRowDiscount
        {
            public Guid ReceiptRowDiscountId { get; set; }
            public string DiscountCauseCode { get; set; }
            public decimal DiscountValue { get; set; }
            public decimal? DiscountPercentage { get; set; }
            public bool IsDistributedDiscount { get; set; }
            public string VoucherCode { get; set; }
            public int? PromotionId { get; set; }
        }
    }
}
