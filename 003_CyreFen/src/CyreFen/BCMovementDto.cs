/*
 * Flat record of one product movement at a store and cash register, carrying identifiers, cause,
 * VAT rate, product codes, quantity, three unit-price variants, discount, date, number, notes and
 * currency; it only holds values and computes nothing.
 */
using System;

namespace CyreFen
{
    public class BCMovementDto
    {
        public Guid MovementId { get; set; }
        public string ExternalId { get; set; }
        public DateTime ReceivedTime { get; set; }
        public int StoreId { get; set; }
        public String StoreCode { get; set; }
        public byte CashRegister { get; set; }
        public int CauseId { get; set; }
        public String CauseExternalCode { get; set; }
        public decimal VatRate { get; set; }
        public String ProductCode { get; set; }
        public String Barcode { get; set; }
        public decimal Quantity { get; set; }
        public decimal GrosUnitPriceVatIncluded { get; set; }
        public decimal NetUnitPriceVatIncluded { get; set; }
        public decimal NetUnitPriceVatExcluded { get; set; }
        public decimal UnitDiscountValue { get; set; }
        public DateTime MovementDate { get; set; }
        public int MovementNumber { get; set; }
        public String Notes  { get; set; }
        /// <summary>
        /// Nullable, so a movement can carry no returned-product identifier at all.
        /// </summary>
        public Guid? ReturnProductId { get; set; }
        public String CurrencyId { get; set; }
    }
}
