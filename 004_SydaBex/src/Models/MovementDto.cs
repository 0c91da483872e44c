/*
 * Describes one stock movement: warehouse type, store and cause, product barcode and quantity,
 * source document, related store, VAT-inclusive and VAT-exclusive unit values, VAT code and rate,
 * and currency.
 */
namespace SydaBex.Models
{
    public class MovementDto
    {
        public Guid? MovementId { get; set; }
        public string? ExternalId { get; set; }
        public string? WarehouseTypeCode { get; set; }
        public DateTime CreateTime { get; set; }
        public string? StoreCode { get; set; }
        public int? CauseId { get; set; }
        public string? CauseCode { get; set; }
        public string? Barcode { get; set; }
        public decimal Quantity { get; set; }
        public string? DocumentNumber { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string? RelatedStoreCode { get; set; }
        /// <summary>
        /// Unit values come both with and without VAT beside VatRate; this class does not keep them
        /// consistent.
        /// </summary>
        public decimal NetUnitValueVatIncluded { get; set; }
        public decimal NetUnitValueVatExcluded { get; set; }
        public string? VatCode { get; set; }
        public decimal VatRate { get; set; }
        public string? CurrencyCode { get; set; }
        public string? CreateStoreCode { get; set; }
        /// <summary>
        /// ReceiptId is a non-nullable Guid, so it holds Guid.Empty when unset, unlike MovementId.
        /// </summary>
        public Guid ReceiptId { get; set; }
    }
}
