namespace PrineTec.Models
{
    /// <summary>
    /// Represents the receipt row.
    /// </summary>
    public class ReceiptRow
    {
        /// <summary>
        /// Gets or sets the receipt row id.
        /// </summary>
        public Guid ReceiptRowId { get; set; }

        /// <summary>
        /// Gets or sets the row index.
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the barcode.
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Gets or sets the product id.
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// Gets or sets the product code.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the product name.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the style id.
        /// </summary>
        public int StyleId { get; set; }

        /// <summary>
        /// Gets or sets the style code.
        /// </summary>
        public string StyleCode { get; set; }

        /// <summary>
        /// Gets or sets the gross unit value including VAT.
        /// </summary>
        public decimal GrossUnitValueVatIncluded { get; set; }

        /// <summary>
        /// Gets or sets the row discount value.
        /// </summary>
        public decimal RowDiscountValue { get; set; }

        /// <summary>
        /// Gets or sets the net row value including VAT.
        /// </summary>
        public decimal NetRowValueVatIncluded { get; set; }

        /// <summary>
        /// Gets or sets the VAT code.
        /// </summary>
        public string VatCode { get; set; }

        /// <summary>
        /// Gets or sets the VAT rate.
        /// </summary>
        public float VatRate { get; set; }

        /// <summary>
        /// Gets or sets the net unit value excluding VAT.
        /// </summary>
        public decimal NetUnitValueVatExcluded { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Represents the list of row discounts.
        /// </summary>
        public IList<ReceiptDiscountRow> Discounts { get; set; }

        /// <summary>
        /// Represents the product family code.
        /// </summary>
        /// <remarks>New property to return product family code on the Get</remarks>
        public string ProductFamilyCode { get; set; }

        /// <summary>
        /// Represents the product subfamily code.
        /// </summary>
        /// <remarks>New property to return product subfamily code on the Get</remarks>
        public string ProductSubfamilyCode { get; set; }

        /// <summary>
        /// Represents the receipt discount row.
        /// </summary>
        public class ReceiptDiscountRow
        {
            /// <summary>
            /// Gets or sets the receipt discount row id.
            /// </summary>
            public Guid ReceiptDiscountRowId { get; set; }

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
            public decimal? DiscountPercentage { get; set; }
        }
    }
}
