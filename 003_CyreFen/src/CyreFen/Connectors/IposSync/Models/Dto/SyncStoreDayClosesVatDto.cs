namespace CyreFen.Connectors.IposSync.Models.Dto
{
    /// <summary>
    /// One VAT line of a day closing, tied to its parent closing through StoreDayCloseId.
    /// </summary>
    public class SyncStoreDayClosesVatDto
    {
        /// <summary>
        /// StoreDayCloseVatId identifies this VAT line on its own, while StoreDayCloseId must equal
        /// the parent closing's id.
        /// </summary>
        public Guid StoreDayCloseVatId { get; set; }

        /// <summary>
        /// Identifica la chiusura
        /// </summary>
        public Guid StoreDayCloseId { get; set; }

        /// <summary>
        /// Identificativo iva
        /// </summary>
        public int? VatId { get; set; }

        /// <summary>
        /// Aliquota IVA
        /// </summary>
        public float VatRate { get; set; }

        /// <summary>
        /// Valore Iva
        /// </summary>
        public decimal VatValue { get; set; }

        /// <summary>
        /// Iva esclusa
        /// </summary>
        public decimal ValueVatExcluded { get; set; }

        /// <summary>
        /// Iva inclusa
        /// </summary>
        public decimal ValueVatIncluded { get; set; }

        /// <summary>
        /// Tipologia documento
        /// </summary>
        public char DocumentType { get; set; }

        /// <summary>
        /// Iva inclusa PC
        /// </summary>
        public decimal PCValueVatIncluded { get; set; }

        /// <summary>
        /// Iva inclusa
        /// </summary>
        public decimal FPValueVatIncluded { get; set; }
    }
}
