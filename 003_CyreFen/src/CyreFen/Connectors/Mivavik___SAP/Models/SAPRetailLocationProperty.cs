/*
 * Holds one property of a store, given as a name, a type and a value and keyed by StoreCode, read
 * from columns 2 to 5 of a headed pipe-delimited file.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPRetailLocationProperty
    {
        [Index(2)]
        public string StoreCode { get; set; }
        [Index(3)]
        public string PropertyName { get; set; }
        [Index(4)]
        public string PropertyType { get; set; }
        [Index(5)]
        public string PropertyValue { get; set; }
    }
}
