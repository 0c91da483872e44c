/*
 * Maps one accounting export line, written semicolon-delimited with no header in en-US culture.
 * Fields follow Index order, and the date prints as day/month/four-digit year.
 */
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class ContabilitaExportRow
    {
        [Index(0)]
        public string? CodiceCliente { get; set; }

        [Index(1)]
        [Format("dd/MM/yyyy")]
        public DateTime Data { get; set; }

        [Index(2)]
        public string? TipoPagamento { get; set; }

        [Index(3)]
        public decimal Importo { get; set; }

        [Index(4)]
        public string? Divisa { get; set; }

        [Index(5)]
        public string? RefDocNo { get; set; }
    }
}
