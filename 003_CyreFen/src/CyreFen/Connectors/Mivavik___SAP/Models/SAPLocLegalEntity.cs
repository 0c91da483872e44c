/*
 * Reads a legal entity's VAT number, company name, address, country and fiscal code from a
 * pipe-delimited file that has no header row, so the first line is read as data.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class SAPLocLegalEntity
    {
        [Index(2)]
        public string VatNumber { get; set; }
        [Index(3)]
        public string CompanyName { get; set; }
        [Index(4)]
        public string Address { get; set; }
        [Index(8)]
        public string City { get; set; }
        [Index(9)]
        public string RegionCode { get; set; }
        [Index(12)]
        public string PostalCode { get; set; }
        [Index(13)]
        public string CountryCodeISO2 { get; set; }
        [Index(19)]
        public string FiscalCode { get; set; }
    }
}
