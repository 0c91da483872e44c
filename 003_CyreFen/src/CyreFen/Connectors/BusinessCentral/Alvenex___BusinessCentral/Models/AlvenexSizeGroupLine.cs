/*
 * Holds one size group entry as plain settable properties: the group and size codes, a
 * description, an identifier and a last-modified time.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexSizeGroupLine
    {
        public Guid SystemId { get; set; }
        public string GroupCode { get; set; }
        public string SizeCode { get; set; }
        public string Description { get; set; }
        public DateTime LastDateTimeModified { get; set; }
    }
}
