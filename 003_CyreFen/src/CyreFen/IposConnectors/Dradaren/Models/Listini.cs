/*
 * Maps one headerless, semicolon-separated record of six positional columns, with numbers parsed
 * under en-US rules.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.IposConnectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class Listini
    {
        [Index(0)]
        public string? HEADER { get; set; }

        [Index(1)]
        public string? SS_CODETYPE { get; set; }

        [Index(2)]
        public string SS_CODEPERIODE { get; set; }

        [Index(3)]
        public string? SS_CODEARTICLE { get; set; }

        /// <summary>
        /// The price and the flag are non-nullable, so an empty field in either one fails
        /// conversion.
        /// </summary>
        [Index(4)]
        public decimal GF_PRIXUNITAIRE { get; set; }

        [Index(5)]
        public bool GF_FERME { get; set; }
    }
}
