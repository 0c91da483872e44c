using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// The file has no header and is matched by column position only, so Index values must stay
    /// unique and contiguous.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    internal class BISellOutExportRow
    {
        [Index(0)]
        public string? InternalRef { get; set; } // Identificativo e Progressivo riga documento (ID + Nr. Progr. Riga) 

        [Index(1)]
        public string? TransactionDate { get; set; } // Data documento

        [Index(2)]
        public string? StoreCode { get; set; }

        [Index(3)]
        public int POSNumber { get; set; } // Numero della cassa con cui è stata effettuata la vendita

        [Index(4)]
        public string? CustomerCode { get; set; }

        [Index(5)]
        public string? ProductCode { get; set; } // Codice articolo

        [Index(6)]
        public char? Sign { get; set; } // Segno della riga +/-

        private decimal _quantity;
        [Index(7)]
        public decimal Quantity
        {
            get { return _quantity; }
            // Values are rounded to 2 decimals when set, with halves going away from zero, so
            // 1.005 is stored as 1.01 and -1.005 as -1.01.
            set { _quantity = Decimal.Round(value, 2, MidpointRounding.AwayFromZero); }
        } // Quantità

        private decimal _unitPrice;
        [Index(8)]
        public decimal UnitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = Decimal.Round(value, 2, MidpointRounding.AwayFromZero); }
        } // Prezzo unitario

        /// <summary>
        /// This formatted copy is Ignored and never written to the file; the column itself is
        /// written from UnitPrice.
        /// </summary>
        [Ignore]
        public string UnitPriceFormatted
        {
            // The format always gives two decimals, so 3 becomes "3.00".
            get { return UnitPrice.ToString("0.00"); }
        } // Prezzo unitario

        private decimal _totalAmount;
        [Index(9)]
        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set { _totalAmount = Decimal.Round(value, 2, MidpointRounding.AwayFromZero); }
        } // Totale riga

        /// <summary>
        /// Like UnitPriceFormatted, this is not written to the file.
        /// </summary>
        [Ignore]
        public string TotalAmountFormatted
        {
            get { return TotalAmount.ToString("0.00"); }
        } // Totale riga

        private decimal _taxAmount;
        [Index(10)]
        public decimal TaxAmount
        {
            get { return _taxAmount; }
            set { _taxAmount = Decimal.Round(value, 2, MidpointRounding.AwayFromZero); }
        } // Importo IVA riga

        [Ignore]
        public string TaxAmountFormatted
        {
            get { return TaxAmount.ToString("0.00"); }
        } // Importo IVA riga

        [Index(11)]
        public string? Currency { get; set; } // Divisa

        [Index(12)]
        public string? Operator { get; set; } // Operatore

        [Index(13)]
        public string? LoyaltyCustomerCode { get; set; } // Codice cliente fidelity

        [Index(14)]
        public string? SAPStoreCode { get; set; }

        [Index(15)]
        public int TicketNumberRow { get; set; } // Numero scontrino riga

        [Index(16)]
        public int TicketNumberStatus { get; set; } // STATUS numero scontrino

        [Index(17)]
        public string? TicketBarcode { get; set; } // Codice a barre scontrino cliente
    }
}
