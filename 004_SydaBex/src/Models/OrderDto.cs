/*
 * Defines the order model exchanged as one unit. The header carries store codes, contact, delivery
 * address, amounts and POS permission flags. Nested lists hold detail rows, actions, fulfillments,
 * refunds and payments, and fulfillments reuse the same detail row type. The constructor starts
 * three of the five lists empty.
 */
using System;
using System.Collections.Generic;

namespace SydaBex.Models
{
    public class OrderDto
    {
        public Guid OrderId { get; set; }
        public string? ExternalId { get; set; }
        public int OrderNumber { get; set; }
        public string? Barcode { get; set; }
        public string OrderType { get; set; }
        public string CreateStoreCode { get; set; }
        public string DeliveryStoreCode { get; set; }
        public string ActionType { get; set; }
        public Guid? InvoiceContactId { get; set; }
        public string? InvoiceContactEmail { get; set; }
        public string? InvoiceContactCode { get; set; }
        public DeliveryAddressDTO? DeliveryAddressDto { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime? ModifyTime { get; set; }
        public string? Notes { get; set; }
        /// <summary>
        /// Header amounts are nullable decimals while detail row amounts are not, so totals can be
        /// absent even when rows exist.
        /// </summary>
        public decimal? GrossValueVatIncluded { get; set; }
        public decimal? DiscountValue { get; set; }
        public decimal? NetValueVatIncluded { get; set; }
        public string CurrencyCode { get; set; }
        public List<OrderDetailDTO> OrderDetailsDto { get; set; }
        public List<OrderActionDTO> OrderActionsDTO { get; set; }
        public List<FulfillmentDto> FulfillmentsDto { get; set; }
        public List<RefundsDTO> RefundsDto { get; set; }
        public List<PaymentDTO> OrderPaymentsDto { get; set; }
        /// <summary>
        /// The POS permission flags are nullable, so null is a third state apart from true and
        /// false.
        /// </summary>
        public bool? PosAllowAddProducts { get; set; }
        public bool? PosAllowModifyContact { get; set; }
        public bool? PosAllowApplyPromotions { get; set; }
        public bool? PosAllowChangePrices { get; set; }
        public bool? PosAllowGenerateReservation { get; set; }
        public string? TrackingNumber { get; set; }
        public int SaleState { get; set; }
        public int? VouhcerGeneratorId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// FulfillmentsDto and RefundsDto are not created here and stay null until assigned; code
        /// that appends to them must create them first.
        /// </summary>
        public OrderDto()
        {
            OrderDetailsDto = new List<OrderDetailDTO>();
            OrderPaymentsDto = new List<PaymentDTO>();
            OrderActionsDTO = new List<OrderActionDTO>();
        }
    }

    /// <summary>
    /// One order line: style, barcode, product, size and color codes, ordered and approved
    /// quantity, unit price, row discount, net row value and VAT.
    /// </summary>
    public class OrderDetailDTO
    {
        /// <summary>
        /// RowNumber is a short, so row numbers cannot exceed 32767.
        /// </summary>
        public  short RowNumber { get; set; }
        public string RowType { get; set; }
        public int? StyleId { get; set; }
        public string StyleCode { get; set; }
        public string? Barcode { get; set; }
        public string? ProductCode { get; set; }
        public string? SizeCode { get; set; }
        public string ColorCode { get; set; }
        public string? ProductName { get; set; }
        public decimal Quantity { get; set; }
        public decimal ApprovedQuantity { get; set; }
        public decimal GrossUnitValueVatIncluded { get; set; }
        public decimal RowDiscountValue { get; set; }
        public decimal NetRowValueVatIncluded { get; set; }
        public string? VatCode { get; set; }
        public decimal VatRate { get; set; }
        public decimal VatValue { get; set; }
        public string? Notes { get; set; }
        public bool HasGiftCard { get; set; }
        /// <summary>
        /// Per-row discount breakdown by cause. It is nullable and not created here.
        /// </summary>
        public List<OrderDetailDiscountsDTO>? OrderDetailDiscounts { get; set; }
    }

    public class OrderDetailDiscountsDTO
    {
        public string? DiscountCauseCode { get; set; }
        public decimal DiscountValue { get; set; }
    }

    /// <summary>
    /// One payment on an order, identified by payment type code, with its amount.
    /// </summary>
    public class PaymentDTO
    {
        public string PaymentTypeCode { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// One step in an order's history, ordered by ActionIndex. It may carry an amount and receipt
    /// or invoice references.
    /// </summary>
    public class OrderActionDTO
    {
        public int ActionIndex { get; set; }
        public string ActionType { get; set; }
        public DateTime? CreateTime { get; set; }
        public decimal? Amount { get; set; }
        public int? ReceiptNumber { get; set; }
        public DateTime? ReceiptDate { get; set; }
        public string? InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// The invoice document travels inline as raw bytes.
        /// </summary>
        public byte[]? InvoiceDocument { get; set; }
    }

}
