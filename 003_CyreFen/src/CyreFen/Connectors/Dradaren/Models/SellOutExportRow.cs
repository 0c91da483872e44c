/*
 * Describes a headerless, semicolon-delimited CSV line of nine positional columns for CsvHelper.
 * Numbers follow en-US rules, while the first column's date is read and written day first.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    class SellOutExportRow
    {
        [Index(0)]
        [Format("dd/MM/yyyy")]
        public DateTime Data { get; set; }
        /// <summary>
        /// Kept as text, so no date or time format is enforced on this column.
        /// </summary>
        [Index(1)]
        public string DataOra { get; set; }
        [Index(2)]
        public int Scontrino { get; set; }
        [Index(3)]
        public string ClienteCodice { get; set; }
        [Index(4)]
        public string CodiceArticolo { get; set; }
        [Index(5)]
        public int Quantita { get; set; }
        [Index(6)]
        public decimal TotaleIvato { get; set; }
        [Index(7)]
        public int IsEliminato { get; set; }
        [Index(8)]
        public string CodiceSocio { get; set; }
    }
}
