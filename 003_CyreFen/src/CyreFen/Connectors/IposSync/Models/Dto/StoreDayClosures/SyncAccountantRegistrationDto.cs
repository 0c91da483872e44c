namespace CyreFen.Connectors.IposSync.Models.Dto.StoreDayClosures
{
    /// <summary>
    /// One row of an accounting entry produced by a day closing. RegistrationNumber together with
    /// RowNumber places the row within its entry, and RowNumber, being a short, tops out at 32767.
    /// AccountantCause and AccountantCode are non-nullable strings but get no default, so they stay
    /// null unless assigned. Debit and Credit are separate amounts alongside DebitCreditSign, so
    /// keep the sign character consistent with whichever side holds the value.
    /// </summary>
    public class SyncAccountantRegistrationDto
    {
        /// <summary>
        /// Identificativo 
        /// </summary>
        public int AccountantRegistrationId { get; set; }

        /// <summary>
        /// Identificativo univoco
        /// </summary>
        public Guid AccountantRegistrationGuid { get; set; }

        /// <summary>
        /// Identificativo contabilità
        /// </summary>
        public int? CompanyId { get; set; }

        /// <summary>
        /// Identificativo punto vendita
        /// </summary>
        public int? StoreId { get; set; }

        /// <summary>
        /// Codice punto vendita
        /// </summary>
        public string? StoreCode { get; set; }

        /// <summary>
        /// Identificativo azienda destinazione
        /// </summary>
        public int? DestinationCompanyId { get; set; }

        /// <summary>
        /// Numero registrazione
        /// </summary>
        public int RegistrationNumber { get; set; }

        /// <summary>
        /// Numero riga
        /// </summary>
        public short RowNumber { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Causale
        /// </summary>
        public string AccountantCause { get; set; }

        /// <summary>
        /// Contropartita
        /// </summary>
        public string AccountantCode { get; set; }

        /// <summary>
        /// Numero documento
        /// </summary>
        public string? DocumentNumber { get; set; }

        /// <summary>
        /// Data documento
        /// </summary>
        public DateTime DocumentDate { get; set; }

        /// <summary>
        /// Dare
        /// </summary>
        public decimal Debit { get; set; }

        /// <summary>
        /// Avere
        /// </summary>
        public decimal Credit { get; set; }

        /// <summary>
        /// Segno D/A
        /// </summary>
        public char DebitCreditSign { get; set; }

        /// <summary>
        /// Imponibile
        /// </summary>
        public decimal? ValueVatExcluded { get; set; }

        /// <summary>
        /// Codice iva
        /// </summary>
        public string? VatCode { get; set; }

        /// <summary>
        /// Aliquota iva
        /// </summary>
        public decimal? VatRate { get; set; }

        /// <summary>
        /// Importo imposta
        /// </summary>
        public decimal VatValue { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        public string? Notes { get; set; }

        /// <summary>
        /// Data di creazione interna della registrazione 
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Data ora trasferimento
        /// </summary>
        public DateTime? TransferTime { get; set; }

        /// <summary>
        /// Identificativo chiusura
        /// </summary>
        public Guid StoreDayCloseId { get; set; }

        /// <summary>
        /// Tipo registrazione (N, A, P)
        /// </summary>
        public char RegistrationType { get; set; }

        /// <summary>
        /// Totale documento
        /// </summary>
        public decimal? TotalDocumentValue { get; set; }

        /// <summary>
        /// Totale documento vat
        /// </summary>
        public decimal? TotalDocumentVatValue { get; set; }

        /// <summary>
        /// Identificativo contatto
        /// </summary>
        public Guid ContactId { get; set; }
    }
}
