/*
 * Describes one price hierarchy node and its parent. The node and its parent are each given as a
 * pair of hierarchy level and code.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPPriceHierarchy
    {
        [Index(2)]
        public string HierarchyLevel { get; set; }
        [Index(3)]
        public string Code { get; set; }
        [Index(4)]
        public string ParentHierarchyLevel { get; set; }
        [Index(5)]
        public string ParentCode { get; set; }
    }
}
