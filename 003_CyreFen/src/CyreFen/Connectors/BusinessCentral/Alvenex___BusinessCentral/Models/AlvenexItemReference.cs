/*
 * Holds one item reference record linking an item number and variant code to a reference number,
 * with its type, unit, validity dates and last-modified time.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    /// <summary>
    /// Declared internal, so only code in this assembly can use it.
    /// </summary>
    internal class AlvenexItemReference
    {
        public Guid SystemId { get; set; }
        public string ItemNo { get; set; }
        public string VariantCode { get; set; }
        public string UnitofMeasure { get; set; }
        public string ReferenceType { get; set; }
        public string ReferenceTypeNo { get; set; }
        public string ReferenceNo { get; set; }
        public string Description { get; set; }
        public DateTime StartingDate { get; set; }
        public DateTime EndingDate { get; set; }
        public DateTime LastDateTimeModified { get; set; }
    }
}
