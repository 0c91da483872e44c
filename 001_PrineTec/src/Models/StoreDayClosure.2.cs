/*
 * Plain data shapes for an end-of-day closure. A StoreDayClosure, keyed by StoreDayCloseId,
 * records the store, cash register, creation time, user and notes, and carries its VAT breakdown,
 * money movements and receipts. Each StoreDayClosureVats row holds VAT totals for one document
 * type and VAT code.
 */
using System;
using System.Collections.Generic;

namespace PrineTec.Models
{
    public class StoreDayClosureVats
    {
        public char DocumentType { get; set; }
        public int VatId { get; set; }
        public string VatCode { get; set; }
        public float VatRate { get; set; }
        public decimal VatValue { get; set; }
        public decimal ValueVatExcluded { get; set; }
        public decimal ValueVatIncluded { get; set; }
    }
    public class StoreDayClosure
    {
        public Guid StoreDayCloseId { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
        public int CashRegister { get; set; }
        public DateTime CreateTime { get; set; }
        public string Username { get; set; }
        public string Notes { get; set; }
        public List<StoreDayClosureVats> Vats { get; set; }
        public List<MoneyMovements> MoneyMovements { get; set; }
        public List<Receipt> Receipts { get; set; }
    }
}
