namespace PrineTec.Models
{
    /// <summary>
    /// Represents StoreDayClosureVats
    /// </summary>
    public class StoreDayClosureVats
    {
        /// <summary>
        /// Gets or sets Document type
        /// </summary>
        public char DocumentType { get; set; }
        /// <summary>
        /// Gets or sets VAT
        /// </summary>
        public int VatId { get; set; }
        /// <summary>
        /// Gets or sets Code
        /// </summary>
        public string VatCode { get; set; }
        /// <summary>
        /// Gets or sets VAT Rate
        /// </summary>
        public float VatRate { get; set; }
        /// <summary>
        /// Gets or sets VAT Value
        /// </summary>
        public decimal VatValue { get; set; }
        /// <summary>
        /// Gets or sets Value without VAT included
        /// </summary>
        public decimal ValueVatExcluded { get; set; }
        /// <summary>
        /// Gets or sets Value with VAT included
        /// </summary>
        public decimal ValueVatIncluded { get; set; }
    }

    /// <summary>
    /// Represents an ZReport.
    /// </summary>
    public class StoreDayClosure
    {
        /// <summary>
        /// Gets or sets Id of day closure
        /// </summary>
        public Guid StoreDayCloseId { get; set; }

        /// <summary>
        /// Gets or sets StoreId
        /// </summary>
        public int StoreId { get; set; }

        /// <summary>
        /// Gets or sets Store Code
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// Gets or sets CashRegister
        /// </summary>
        public int CashRegister { get; set; }

        /// <summary>
        /// Gets or sets Creation Time
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Gets or sets User
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets Notes
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gets or sets List of Vats movements
        /// </summary>
        public List<StoreDayClosureVats> Vats { get; set; }

        /// <summary>
        /// Gets or sets List of MoneyMovement OperationCause
        /// </summary>
        public List<MoneyMovements> MoneyMovements { get; set; }

        /// <summary>
        /// Gets or sets List of Receipts, discounts etc
        /// </summary>
        public List<Receipt> Receipts { get; set; }
    }
}
