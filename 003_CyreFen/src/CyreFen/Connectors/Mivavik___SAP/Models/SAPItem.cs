/*
 * Maps one pipe-delimited SAP item row to its style code, name, classification, season, brand and
 * unit of measure. Fields are read by zero-based column position, so columns that are not listed
 * are skipped.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    /// <summary>
    /// No header setting is declared here, so the reader's configuration decides whether a header
    /// row exists.
    /// </summary>
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    public class SAPItem
    {
        [Index(0)]
        public string Command { get; set; }
        [Index(1)]
        public string RecordType { get; set; }
        [Index(2)]
        public string StyleCode { get; set; }
        [Index(7)]
        public string Name { get; set; }
        [Index(10)]
        public string Subfamily { get; set; }
        [Index(11)]
        public string Type { get; set; }
        [Index(13)]
        public string Season { get; set; }
        [Index(14)]
        public string Brand { get; set; }
        [Index(20)]
        public string UnitOfMeasure { get; set; }
    }
}
