/*
 * Reads one price row for a style from a headed pipe-delimited file: the price type, the hierarchy
 * node it applies to, the amount and its validity period.
 */
using System;
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Mivavik___SAP.Models
{
    [Delimiter("|")]
    [CultureInfo("en-UK")]
    [HasHeaderRecord(true)]
    public class SAPPriceUpdate
    {
        [Index(0)]
        public string Command { get; set; }
        [Index(2)]
        public string StyleCode { get; set; }
        [Index(3)]
        public string PriceType { get; set; }
        [Index(4)]
        public string PriceHierarchy { get; set; }
        [Index(5)]
        public string HierarchyCode { get; set; }
        /// <summary>
        /// The amount is converted to decimal under the declared culture, so text that cannot be
        /// parsed fails the read of that row.
        /// </summary>
        [Index(6)]
        public decimal Price { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so an empty cell fails conversion instead of
        /// giving a missing date.
        /// </summary>
        [Index(7)]
        public DateTime StartDate { get; set; }
        [Index(8)]
        public DateTime EndDate { get; set; }
    }
}
