/*
 * Describes one merchandise hierarchy node from a headed pipe-delimited file. ParentCode names the
 * parent node, and Level is kept as text.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPMerchHierarchy
    {
        [Index(2)]
        public string Code { get; set; }
        [Index(3)]
        public string ParentCode { get; set; }
        [Index(4)]
        public string Level { get; set; }
        [Index(5)]
        public string Name { get; set; }
    }
}
