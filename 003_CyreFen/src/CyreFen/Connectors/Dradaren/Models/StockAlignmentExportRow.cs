/*
 * Binds an eight-column, semicolon-separated record with no header to typed stock quantities
 * through CsvHelper. Every quantity column is an int, so a value like 2.5 fails conversion.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class StockAlignmentExportRow
    {
        [Index(0)]
        public string Client { get; set; }
        [Index(1)]
        public string Material { get; set; }
        [Index(2)]
        public int QtyWhCD { get; set; }
        [Index(3)]
        public int QtWhCient { get; set; }
        [Index(4)]
        public int Reserv { get; set; }
        [Index(5)]
        public int QtyTrans { get; set; }
        /// <summary>
        /// dd/MM/yyyy overrides the month-first en-US default for this date, in both reading and
        /// writing.
        /// </summary>
        [Index(6)]
        [Format("dd/MM/yyyy")]
        public DateTime DateLatChg { get; set; }
        [Index(7)]
        public int QtyMagazzinoNonVendibili { get; set; }
    }
}
