/*
 * Plain transfer shapes for delivery documents. DeliveryDocumentDto holds the header and a list of
 * DeliveryDocumentDetailDto rows, each pointing back through a nullable DeliveryDocumentId;
 * DatePeriod is a separate start/end pair. None of these types has logic, so callers set every
 * value.
 */
using System;
using System.Collections.Generic;

namespace SydaBex.Models
{
    public class DatePeriod
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class DeliveryDocumentDetailDto
    {
        
        public Guid DeliveryDocumentDetailId { get; set; }
        /// <summary>
        /// The parent id is nullable here, so a row can be built before its document id is known.
        /// The row's own Guid id defaults to Guid.Empty when not assigned.
        /// </summary>
        public Guid? DeliveryDocumentId { get; set; }
        public int StyleId { get; set; }
        public string ExternalId { get; set; }
        public int? RowNumber { get; set; }
        public string ProductCode { get; set; }
        public string SizeCode { get; set; }
        public string ColorCode { get; set; }
        public string Barcode { get; set; }
        public string LotCode { get; set; }
        public DateTime? LotStartDate { get; set; }
        public DateTime? LotEndDate { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Price { get; set; }
        public decimal? GrossUnitValueVatExcluded { get; set; }
        public decimal? NetUnitValueVatExcluded { get; set; }
        public DateTime? ShipmentDate { get; set; }
        public string ExternalCode { get; set; }
    }

    public class DeliveryDocumentDto
    {

        public Guid DeliveryDocumentId { get; set; }
        public string ExternalId { get; set; }

        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public int CauseId { get; set; }
        /// <summary>
        /// ExternalCode of the cause.
        /// </summary>
        /// <value>String</value>
        public string CauseExternalId { get; set; }

        /// <summary>
        /// The source store is carried both as a numeric id and as a code, while the destination is
        /// carried only as a code.
        /// </summary>
        public int SourceStoreId { get; set; }
        public string SourceStoreCode { get; set; }
        public string DestinationStoreCode { get; set; }
        public string Notes { get; set; }
        public int PackageCount { get; set; }
        public decimal? Discount { get; set; }
        /// <summary>
        /// Code of the carrier.
        /// </summary>
        /// <value>String</value>
        public string CarrierCode { get; set; }
        /// <summary>
        /// The total is non-nullable and defaults to 0; nothing here derives it from the detail
        /// quantities.
        /// </summary>
        public decimal TotalDocumentQuantity{ get; set; }
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// The details list is not initialised and stays null until a caller assigns it.
        /// </summary>
        public List<DeliveryDocumentDetailDto> DeliveryDocumentDetails { get; set; }
        
        
    }
}
