/*
 * Describes the end-of-day closure of one store cash register: who closed it and when, the fiscal
 * closure number, currency, cash difference and net sales. It also holds the VAT breakdown lines,
 * money movements, receipts and accountant registrations.
 */
using ZalleVel.IPOS;
using System;
using System.Collections.Generic;

namespace SydaBex.Models
{
    /// <summary>
    /// One VAT total line of a closure, keyed by a document type character, with the tax amount and
    /// the value with and without VAT.
    /// </summary>
    public class StoreDayClosureVats
    {
        #region Properties Fields

        public char DocumentType { get; set; }
        public int VatId { get; set; }
        public string? VatCode { get; set; }
        public float VatRate { get; set; }
        public decimal VatValue { get; set; }
        public decimal ValueVatExcluded { get; set; }
        public decimal ValueVatIncluded { get; set; }

        #endregion
    }

    public class StoreDayClosureDto
    {
        public Guid StoreDayCloseId { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
        public int CashRegister { get; set; }
        public DateTime CreateTime { get; set; }
        public string? Username { get; set; }
        public int? UserCode { get; set; }
        public string FiscalClosureNumber { get; set; }
        public string CurrencyCode { get; set; }
        public DateTime OpenTime { get; set; }
        public DateTime CertifyTime { get; set; }
        public DateTime ReceivedTime { get; set; }
        public string? Notes { get; set; }
        public decimal CashDifferenceValue { get; set; }
        public decimal NetSalesValue { get; set; }
        /// <summary>
        /// Vats, MoneyMovements and Receipts stay null until assigned, while
        /// AccountantRegistrations starts as an empty list.
        /// </summary>
        public List<StoreDayClosureVats> Vats { get; set; }
        public List<MoneyMovementsDto> MoneyMovements { get; set; }
        public List<ReceiptDto> Receipts { get; set; }
        public List<AccountantRegistrationDto> AccountantRegistrations { get; set; } = new();
    }
}
