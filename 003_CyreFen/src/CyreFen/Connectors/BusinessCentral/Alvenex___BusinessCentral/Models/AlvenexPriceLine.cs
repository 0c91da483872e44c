/*
 * Holds one price line record tying a source and an asset, optionally a variant, to a unit price
 * and line discount over a date range, with status, VAT and currency fields.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexPriceLine
    {
        public Guid SystemId { get; set; }
        public string SourceType { get; set; }
        public string SourceNo { get; set; }
        public string AssetType { get; set; }
        public string AssetNo { get; set; }
        public string VariantCode { get; set; }
        public string PriceType { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal LineDiscount { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset start or end reads as DateTime.MinValue.
        /// </summary>
        public DateTime StartingDate { get; set; }
        public DateTime EndingDate { get; set; }
        public string Status { get; set; }
        public bool PriceIncludesVAT { get; set; }
        public string VATBusPostingGr { get; set; }
        public string CurrencyCode { get; set; }
        public DateTime LastDateTimeModified { get; set; }
    }
}
