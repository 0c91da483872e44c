/*
 * Maps one headerless, semicolon-separated record of seven positional columns, with numbers parsed
 * under en-US rules.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.IposConnectors.Dradaren.Models
{

    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class ManualMovements
    {
        [Index(0)]
        public string? HEADER { get; set; }

        [Index(1)]
        public string? CODICE_MAGAZZINO { get; set; }

        /// <summary>
        /// A fractional quantity such as 2.5 must use a dot. The value is non-nullable, so an empty
        /// field fails conversion.
        /// </summary>
        [Index(2)]
        public decimal QTA_RETTIFICARE { get; set; }

        [Index(3)]
        public string? CODICE_PRODOTI { get; set; }

        /// <summary>
        /// The date is required and parsed with the exact dd/MM/yyyy pattern, unlike the text
        /// columns.
        /// </summary>
        [Index(4)]
        [Format("dd/MM/yyyy")]
        public DateTime DATA { get; set; }

        [Index(5)]
        public string? RIFERIMENTO_RESO { get; set; }

        [Index(6)]
        public string? CAUSALE_DI_RETTIFICA { get; set; }

    }
}
