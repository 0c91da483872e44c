namespace CyreFen.Connectors.IposSync.Models.Dto.StoreDayClosures
{
    /// <summary>
    /// Cash moved in or out of a register. The source and destination are each given by an
    /// accounting key, a name and a user, and any of them may be unset except the user Guids, which
    /// default to Guid.Empty. StoreDayCloseId links the movement to the closing that lists it in
    /// MoneyMovementsCollection.
    /// </summary>
    public class SyncMoneyMovementDto
    {
        /// <summary>
        /// Identificativo movimento
        /// </summary>
        public Guid MoneyMovementId { get; set; }

        /// <summary>
        /// Identificativo punto vendita
        /// </summary>
        public int? StoreId { get; set; }

        /// <summary>
        /// Numero cassa
        /// </summary>
        public byte CashRegister { get; set; }

        /// <summary>
        /// Data ora creazione movimento
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Codice contabile causale del movimento
        /// </summary>
        public int? CauseAccountantKeyId { get; set; }

        /// <summary>
        /// Identificativo codice contabile origine del movimento
        /// </summary>
        public int? SourceAccountantKeyId { get; set; }

        /// <summary>
        /// Nome contropartita di origine del movimento se
        /// </summary>
        public string? SourceName { get; set; }

        /// <summary>
        /// Codice contabile contropartita destinazione del movimento
        /// </summary>
        public int? DestinationAccountantKeyId { get; set; }

        /// <summary>
        /// Nome contropartita di destinazione del movimento
        /// </summary>
        public string? DestinationName { get; set; }

        /// <summary>
        /// Identificativo metodo di pagamento origine del movimento
        /// </summary>
        public int? PosPaymentTypeId { get; set; }

        /// <summary>
        /// Importo del movimento
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Utente che registra il movimento
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// Note del movimento
        /// </summary>
        public string? Notes { get; set; }

        /// <summary>
        /// Identificativo utente di origine del movimento
        /// </summary>
        public Guid SourceUserId { get; set; }

        /// <summary>
        /// Identificativo utente destinatario del movimento
        /// </summary>
        public Guid DestinationUserId { get; set; }

        /// <summary>
        /// Identificativo della chiusura del giorno
        /// </summary>
        public Guid StoreDayCloseId { get; set; }

        /// <summary>
        /// Data ora di trasferimento
        /// </summary>
        public DateTime? TransferTime { get; set; }

        /// <summary>
        /// Data ora ricezione
        /// </summary>
        public DateTime ReceiveTime { get; set; }

        /// <summary>
        /// Inidentificativo del tipo del movimento
        /// </summary>
        public int? MoneyMovementTypeId { get; set; }
    }
}
