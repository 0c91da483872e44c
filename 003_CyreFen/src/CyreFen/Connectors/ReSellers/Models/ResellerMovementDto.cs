using System;


namespace CyreFen.Connectors.ReSellers.Models
{
    /// <summary>
    /// One sold movement as sent back to the reseller; quantity carries the sign of the receipt.
    /// </summary>
    public class ResellerMovementDto
    {

        /// <summary>
        /// This is the local movement id; ExternalId, CashRegister, Barcode and CurrencyId are not
        /// filled by GetMovements.
        /// </summary>
        public Guid MovementId { get; set; }

        public string ExternalId { get; set; }

        /// <summary>
        /// Data si ora de preluare a coletului curier
        /// </summary>
        public DateTime ReceivedTime { get; set; }
        /// <summary>
        /// <see cref="Magazine.StoreId"/>
        /// </summary>
        public int StoreId { get; set; }

        /// <summary>
        /// <see cref="Magazine.Code"/>
        /// </summary>
        public string StoreCode { get; set; }

        /// <summary>
        /// Casa De Marcat pe care a fost facuta tranzactia
        /// </summary>
        public byte CashRegister { get; set; }
        /// <summary>
        /// <see cref="CausesMovements.CauseId"/>
        /// </summary>
        public int CauseId { get; set; }

        /// <summary>
        /// <see cref="CausesMovements.ExternalCode"/>
        /// </summary>
        public string CauseExternalCode { get; set; }
        /// <summary>
        /// <see cref="Movements.VatRate"/>
        /// </summary>
        public decimal VatRate { get; set; }

        /// <summary>
        /// Codul produsului
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Barcode sau EAN-ul produsului
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Cantitatea din miscare
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// Pretul brut unitar cu TVA in RON
        /// </summary>
        public decimal GrosUnitPriceVatIncluded { get; set; }

        /// <summary>
        /// Pretul Net unitar cu TVA in RON
        /// </summary>
        public decimal NetUnitPriceVatIncluded { get; set; }

        /// <summary>
        /// Pretul Net unitar fara TVA in RON
        /// </summary>
        public decimal NetUnitPriceVatExcluded { get; set; }

        /// <summary>
        /// Valoarea scontului unitar in RON
        /// </summary>
        public decimal UnitDiscountValue { get; set; }

        /// <summary>
        /// Data miscarii
        /// </summary>
        public DateTime MovementDate { get; set; }

        /// <summary>
        /// Numarul Miscarii
        /// </summary>
        public int MovementNumber { get; set; }

        /// <summary>
        /// Observatii 
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Retururile se preiau cu EXTERNAL_ID al miscarii parinte
        /// </summary>
        public Guid? ReturnProductId { get; set; }

        /// <summary>
        /// It is not filled in GetMovements, so it is null there; the price comments call the
        /// amounts RON.
        /// </summary>
        public string CurrencyId { get; set; }
    }
}
