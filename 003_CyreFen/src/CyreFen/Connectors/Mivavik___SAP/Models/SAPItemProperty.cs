/*
 * Reads one item property row from a headed pipe-delimited file: the record type, the style code,
 * the property name and its code. Column 4 is skipped.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPItemProperty
    {
        [Index(1)]
        public string RecordType { get; set; }
        [Index(2)]
        public string StyleCode { get; set; }
        [Index(3)]
        public string Property { get; set; }
        [Index(5)]
        public string PropertyCode { get; set; }
    }
}
