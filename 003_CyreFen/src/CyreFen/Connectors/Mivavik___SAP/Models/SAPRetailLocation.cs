/*
 * Maps a store row from a pipe-delimited file with no header to the store's code, name, address,
 * phone, mail, coordinates, and external and VAT codes. Columns are picked by zero-based position,
 * up to column 45.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(false)]
    public class SAPRetailLocation
    {
        [Index(2)]
        public string Code { get; set; }
        [Index(5)]
        public string Name { get; set; }
        [Index(6)]
        public string Address { get; set; }
        [Index(9)]
        public string City { get; set; }
        [Index(10)]
        public string Region { get; set; }
        [Index(11)]
        public string PostalCode { get; set; }
        [Index(12)]
        public string CountryCode { get; set; }
        [Index(13)]
        public string Phone { get; set; }
        /// <summary>
        /// The coordinates are kept as text, so no culture-dependent decimal parsing happens while
        /// the row is read.
        /// </summary>
        [Index(20)]
        public string Latitude { get; set; }
        [Index(21)]
        public string Longitude { get; set; }
        [Index(25)]
        public string Mail { get; set; }
        [Index(33)]
        public string ExternalCode { get; set; }
        [Index(45)]
        public string VatCode { get; set; }
    }
}
