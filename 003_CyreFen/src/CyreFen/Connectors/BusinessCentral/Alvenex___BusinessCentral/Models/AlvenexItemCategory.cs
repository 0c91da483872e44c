/*
 * Holds one item category record: its code, parent category code, an Intentation number, a child
 * flag, a description and a last-modified time.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexItemCategory
    {
        public Guid SystemId { get; set; }
        public string Code { get; set; }
        public string ParentCategory { get; set; }
        public int Intentation { get; set; }
        public bool hasChildren { get; set; }
        public string Description { get; set; }
        public DateTime LastDateTimeModified { get; set; }
    }
}
