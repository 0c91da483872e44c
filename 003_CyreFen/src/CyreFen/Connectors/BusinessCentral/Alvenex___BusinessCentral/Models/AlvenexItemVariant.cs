/*
 * Holds one item variant record: its item number and variant code, description, two block flags,
 * colour, size, season and last-modified time.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexItemVariant
    {
        public Guid SystemId { get; set; }
        public string ItemNo { get; set; }
        public string VariantCode { get; set; }
        public string Description { get; set; }
        public bool Blocked { get; set; }
        public bool SaleBlocked { get; set; }
        public string Color { get; set; }
        public string Size { get; set; }
        public string Season { get; set; }
        public DateTime LastDateTimeModified { get; set; }
    }
}
