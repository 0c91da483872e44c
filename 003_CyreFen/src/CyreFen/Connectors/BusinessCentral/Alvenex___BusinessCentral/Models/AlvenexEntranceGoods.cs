/*
 * Plain data shapes for a delivery document: a header with document, store, carrier and total
 * fields, and an optional list of detail rows with per-line product, size, colour, barcode,
 * quantity and unit values. Neither class has any logic of its own.
 */
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexEntranceGoods
    {
        public Guid DeliveryDocumentId { get; set; }
        public string ExternalId { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public int CauseId { get; set; }
        public string CauseExternalId { get; set; }
        public int SourceStoreId { get; set; }
        public string SourceStoreCode { get; set; }
        public string DestinationStoreCode { get; set; }
        public string Notes { get; set; }
        public int PackageCount { get; set; }
        /// <summary>
        /// Null when no discount was set, which is not the same as a discount of zero.
        /// </summary>
        public decimal? Discount { get; set; }
        public string CarrierCode { get; set; }
        public decimal TotalDocumentQuantity { get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// May be null as well as empty, so code walking the detail rows must check for null first.
        /// </summary>
        public List<AlvenexEntranceGoodsDetail>? DeliveryDocumentDetails { get; set; }

    }

    public class AlvenexEntranceGoodsDetail
    {
        public Guid DeliveryDocumentDetailId { get; set; }
        public string ExternalId { get; set; }
        /// <summary>
        /// Row number, quantity, both unit values and shipment date are all nullable, so any row
        /// may lack any of them.
        /// </summary>
        public int? RowNumber { get; set; }
        public string ProductCode { get; set; }
        public string SizeCode { get; set; }
        public string ColorCode { get; set; }
        public string Barcode { get; set; }
        public string SeasonCode { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? GrossUnitValueVatExcluded { get; set; }
        public decimal? NetUnitValueVatExcluded { get; set; }
        public DateTime? ShipmentDate { get; set; }
        public string ExternalCode { get; set; }
    }
}
