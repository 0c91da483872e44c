/*
 * Describes one semicolon-separated line for CsvHelper. Each column is placed by its Index
 * attribute, not by declaration order, and there is no header line. Numbers and dates use the
 * en-US culture, so a decimal such as 12.5 is always written with a dot, never a comma. Only Data
 * has an explicit format; every other value is written through its type's default conversion.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Self-billing (expense note) row of the E095 file, one per receipt line. The rows are grouped
    /// by Data, one file per day.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class SelfBillingExportRow
    {
        [Index(0)]
        public string ClientId { get; set; }
        [Index(1)]
        public string CustomerClosingTypeCode { get; set; }
        [Index(2)]
        public string Ndoc { get; set; }
        /// <summary>
        /// Written day first, so 5 March 2024 becomes 05/03/2024.
        /// </summary>
        [Index(3)]
        [Format("dd/MM/yyyy")]
        public DateTime Data { get; set; }
        /// <summary>
        /// Plain text, so DataOra is written exactly as set and takes no date format, unlike Data
        /// above.
        /// </summary>
        [Index(4)]
        public string DataOra { get; set; }
        [Index(5)]
        public string OperatorId { get; set; }
        [Index(6)]
        public string ClienteCodice { get; set; }
        [Index(7)]
        public string IntestatarioCodice { get; set; }
        [Index(8)]
        public string CodiceFiscaleCliente { get; set; }
        [Index(9)]
        public string TipoCliente { get; set; }
        [Index(10)]
        public string Tipo { get; set; }
        [Index(11)]
        public string CodiceArticolo { get; set; }
        /// <summary>
        /// An int, so this column cannot carry a fractional quantity.
        /// </summary>
        [Index(12)]
        public int quantità { get; set; }
        [Index(13)]
        public decimal PrezzoIvato { get; set; }
        [Index(14)]
        public decimal Aliquota { get; set; }
        [Index(15)]
        public decimal Sconto { get; set; }
        [Index(16)]
        public decimal TotaleIvato { get; set; }
        /// <summary>
        /// This flag and those at columns 18 and 24 are ints, so they are written as numbers, not
        /// as the True or False text a bool would give.
        /// </summary>
        [Index(17)]
        public int IsEliminato { get; set; }
        [Index(18)]
        public int IsPagamento { get; set; }
        [Index(19)]
        public string CodiceSocio { get; set; }
        [Index(20)]
        public string CodiceMetodoPagamento1 { get; set; }
        [Index(21)]
        public decimal TotaleMetodoPagamento1 { get; set; }
        [Index(22)]
        public string CodiceMetodoPagamento2 { get; set; }
        /// <summary>
        /// Nullable, unlike TotaleMetodoPagamento1: when no second payment amount is set, column 23
        /// is left empty instead of holding 0.
        /// </summary>
        [Index(23)]
        public decimal? TotaleMetodoPagamento2 { get; set; }
        [Index(24)]
        public int IsPagamentoSistema { get; set; }
        [Index(25)]
        public string Note { get; set; }
    }
}
