/*
 * Links a style code to a barcode, read from columns 2 and 4 of a headed pipe-delimited file.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPItemXRef
    {
        [Index(2)]
        public string StyleCode { get; set; }
        [Index(4)]
        public string Barcode { get; set; }
    }
}
