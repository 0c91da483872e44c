/*
 * Holds one stock record: store code, available quantity, barcode, lot code and modify time, plus
 * an identifier.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexStock
    {
        public Guid SystemId { get; set; }
        /// <summary>
        /// Setters from here down are internal, so only code in this assembly can fill them, while
        /// SystemId stays publicly settable.
        /// </summary>
        public string StoreCode { get; internal set; }
        public int AvailableQunatity { get; internal set; }
        public string Barcode { get; internal set; }
        public string LotCode { get; internal set; }
        public DateTime ModifyTime { get; internal set; }
    }
}
