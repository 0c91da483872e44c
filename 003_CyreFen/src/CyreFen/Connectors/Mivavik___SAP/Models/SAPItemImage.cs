/*
 * Pairs a style code with an image link, read from columns 2 and 6 of a headed pipe-delimited
 * file.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPItemImage
    {
        [Index(2)]
        public string StyleCode { get; set; }
        [Index(6)]

        public string ImageLink { get; set; }
    }
}
