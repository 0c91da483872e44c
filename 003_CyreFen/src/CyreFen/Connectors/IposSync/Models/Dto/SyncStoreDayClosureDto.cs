using CyreFen.Connectors.IposSync.Models.Dto.StoreDayClosures;

namespace CyreFen.Connectors.IposSync.Models.Dto
{
    /// <summary>
    /// End-of-day register closing for one store, register and day, carrying its cash movements and
    /// its VAT breakdown as child lists.
    /// </summary>
    public class SyncStoreDayClosureDto
    {
        /// <summary>
        /// Identificativo closura giornata
        /// </summary>
        public Guid StoreDayCloseId { get; set; }

        /// <summary>
        /// Identificativo punto vendita
        /// </summary>
        public int? StoreId { get; set; }

        /// <summary>
        /// Giorno
        /// </summary>
        public DateTime Day { get; set; }

        /// <summary>
        /// Utente
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// Data ora chiusura
        /// </summary>
        public DateTime CertifyTime { get; set; }

        /// <summary>
        /// Data ora registrazione
        /// </summary>
        public DateTime TransferTime { get; set; }

        /// <summary>
        /// Note
        /// </summary>
        public string? Notes { get; set; }

        /// <summary>
        /// Data ora creazione del record
        /// </summary>
        public DateTime RegistrationTime { get; set; }

        /// <summary>
        /// Numero cassa
        /// </summary>
        public byte CashRegister { get; set; }

        /// <summary>
        ///Documento 
        /// </summary>
        public byte[]? Document { get; set; }

        /// <summary>
        /// Importo
        /// </summary>
        public decimal CashDifferenceValue { get; set; }

        /// <summary>
        /// Numero registrazione
        /// </summary>
        public int? RegistrationNumber { get; set; }

        /// <summary>
        /// Venduto netto
        /// </summary>
        public decimal NetSalesValue { get; set; }

        /// <summary>
        /// Data ora ricezione
        /// </summary>
        public DateTime ReceivedTime { get; set; }

        /// <summary>
        /// Data ora apertura giorno
        /// </summary>
        public DateTime? OpenDayTime { get; set; }

        /// <summary>
        /// Each movement's StoreDayCloseId should equal this closing's StoreDayCloseId; the list is
        /// never created here, so it stays null until assigned.
        /// </summary>
        public List<SyncMoneyMovementDto> MoneyMovementsCollection { get; set; }

        /// <summary>
        /// VatRate on each line is a float while the amounts are decimal, so compare rates with a
        /// tolerance rather than by exact equality. Like the movement list, this stays null unless
        /// assigned.
        /// </summary>
        public List<SyncStoreDayClosesVatDto> StoreDayCloseVatsCollection { get; set; }
    }
}
