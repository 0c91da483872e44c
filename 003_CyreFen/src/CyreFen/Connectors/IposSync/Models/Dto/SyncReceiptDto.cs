namespace CyreFen.Connectors.IposSync.Models.Dto
{
    /// <summary>
    /// A single receipt. The sign of the sale or return sits in TransactionSign, so read amounts
    /// together with that sign rather than on their own.
    /// </summary>
    public class SyncReceiptDto
    { 
        /// <summary>
        /// Primary key scontrino
        /// </summary>
        public Guid ReceiptId { get; set; }

        /// <summary>
        /// Rif store
        /// </summary>
        public int? StoreId { get; set; }

        /// <summary>
        /// Numero cassa
        /// </summary>
        public byte CashRegister { get; set; }

        /// <summary>
        /// giorno
        /// </summary>
        public DateTime Day { get; set; }

        /// <summary>
        /// Numero scontrino
        /// </summary>
        public int ReceiptNumber { get; set; }

        /// <summary>
        /// Numero progressivo scontrino fiscale
        /// </summary>
        public int ReceiptFiscalNumber { get; set; }

        /// <summary>
        /// Totale importo scontrino
        /// </summary>
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// Valore di sconto
        /// </summary>
        public decimal? DiscountValue { get; set; }

        /// <summary>
        /// Punti acquisiti
        /// </summary>
        public int? GainedPoints { get; set; }

        /// <summary>
        /// Punti utilizzati
        /// </summary>
        public int? UsedPoints { get; set; }

        /// <summary>
        /// Rif tessera cliente
        /// </summary>
        public Guid? FidelityCardId { get; set; }

        /// <summary>
        /// Rif utente cassiere
        /// </summary>
        public Guid? CashierUserId { get; set; }

        /// <summary>
        /// Data ora trasferimento
        /// </summary>
        public DateTime TransferredTime { get; set; }

        /// <summary>
        /// E-mail copia richiesta
        /// </summary>
        public bool? IsEmailCopyRequested { get; set; }

        /// <summary>
        ///  Data ora di invio della copia tramite e-mail
        /// </summary>
        public DateTime EmailCopySentTime { get; set; }

        /// <summary>
        /// Data ora creazione
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Numero fattura
        /// </summary>
        public string? InvoiceNumber { get; set; }

        /// <summary>
        /// Data fattura
        /// </summary>
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Rif intestatario fattura
        /// </summary>
        public Guid? InvoiceContactId { get; set; }

        /// <summary>
        /// Riferimento contatto
        /// </summary>
        public Guid? ContactId { get; set; }

        /// <summary>
        /// Data ora ricezione
        /// </summary>
        public DateTime? ReceivedTime { get; set; }

        /// <summary>
        /// Segno dell'operazione e vendita (+1) o reso (-1)
        /// </summary>
        public int TransactionSign { get; set; }

        /// <summary>
        /// Tipo scontrino
        /// </summary>
        public char ReceiptType { get; set; }

        /// <summary>
        /// Riferimento ordine
        /// </summary>
        public Guid? OrderId { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        public string? Notes { get; set; }

        /// <summary>
        /// Codice fiscale
        /// </summary>
        public string? FiscalCode { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public bool? AllowSendToHealthInsuranceCard { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public DateTime FidelityPointsExportTime { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public string? ReceiptBarcode { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public int? ZReportNumber { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public string? FiscalPrinterSN { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public string? BoardingPass { get; set; }

        /// <summary>
        /// Riservato
        /// </summary>
        public Guid? StoreDayCloseId { get; set; }
    }
}
