/*
 * Maps one headerless, semicolon-separated record onto string properties by position. Every
 * property is text, so nothing is converted and the en-US culture has no numeric effect here.
 * Date-like and value-like columns stay raw strings.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.IposConnectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class Negozi
    {
        [Index(0)]
        public string? HEADER { get; set; }

        [Index(1)]
        public string? ET_ETABLISSEMENT { get; set; }

        [Index(2)]
        public string? ET_CHARLIBRE1 { get; set; }

        [Index(3)]
        public string? ET_LIBELLE { get; set; }

        [Index(4)]
        public string? ET_ADRESSE1 { get; set; }

        [Index(5)]
        public string? ET_CODEPOSTALE { get; set; }

        [Index(6)]
        public string? ET_VILLE { get; set; }

        [Index(7)]
        public string? ET_PAYS { get; set; }

        [Index(8)]
        public string? ET_REGION { get; set; }

        [Index(9)]
        public string? ET_LIBREET6 { get; set; }

        [Index(10)]
        public string? ET_LIBREET5 { get; set; }

        [Index(11)]
        public string? ET_TELEPHONE { get; set; }

        [Index(12)]
        public string? ET_FAX { get; set; }

        [Index(13)]
        public string? ET_EMAIL2 { get; set; }

        [Index(14)]
        public string? ET_SIRET { get; set; }

        [Index(15)]
        public string? ET_LIBREET1 { get; set; }

        [Index(16)]
        public string? ET_LIBREET2 { get; set; }

        [Index(17)]
        public string? ET_CHARLIBRE3 { get; set; }

        [Index(18)]
        public string? ET_LIBREET8 { get; set; }

        [Index(19)]
        public string? GDE_CHARLIBRE3 { get; set; }

        /// <summary>
        /// Position 20 has no property, so that column is ignored when reading.
        /// </summary>
        [Index(21)]
        public string? ET_CHARLIBRE11 { get; set; }

        [Index(22)]
        public string? GDE_CHARLIBRE1 { get; set; }

        [Index(23)]
        public string? GDE_CHARLIBRE2 { get; set; }

        /// <summary>
        /// Position 24 is likewise unmapped.
        /// </summary>
        [Index(25)]
        public string? ET_DATELIBRE1 { get; set; }

        [Index(26)]
        public string? ET_DATELIBRE2 { get; set; }

        /// <summary>
        /// Kept as text, so any number in it is not parsed with en-US rules.
        /// </summary>
        [Index(27)]
        public string? ET_VALLIBRE1 { get; set; }

        /// <summary>
        /// Positions 28 and 29 are unmapped and ignored.
        /// </summary>
        [Index(30)]
        public string? ET_LIBREETB { get; set; }

        [Index(31)]
        public string? ET_DATELIBRE3 { get; set; }

        [Index(32)]
        public string? ET_LIBREETC { get; set; }

        /// <summary>
        /// Positions 33 to 35 are unmapped and ignored.
        /// </summary>
        [Index(36)]
        public string? ET_LIBREET9 { get; set; }

        /// <summary>
        /// The highest mapped index is 37, so each record read must have at least 38 fields, or
        /// CsvHelper reports a missing field.
        /// </summary>
        [Index(37)]
        public string? ET_BLOCNOTE { get; set; }
    }
}
