/*
 * Holds one sales document header: document numbers and dates, customer identity, sell-to, bill-to
 * and ship-to addresses, dimension, currency and salesperson codes, amounts, status and contact
 * details, with no logic of its own.
 */
using System;

namespace CyreFen.Connectors.BusinessCentral.Alvenex___BusinessCentral.Models
{
    public class AlvenexSales
    {
        public string? ExternalDocumentNumber { get; set; }
        /// <summary>
        /// These four dates cannot be null, so a missing date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public DateTime PostingDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime PromisedPayDate { get; set; }
        public string? CustomerPurchaseOrderReference { get; set; }
        public string? CustomerNumber { get; set; }
        public string? CustomerName { get; set; }
        public string? BillToName { get; set; }
        public string? BillToCustomerNumber { get; set; }
        public string? ShipToName { get; set; }
        public string? ShipToContact { get; set; }
        public string? SellToAddressLine1 { get; set; }
        public string? SellToAddressLine2 { get; set; }
        public string? SellToCity { get; set; }
        public string? SellToCountry { get; set; }
        public string? SellToState { get; set; }
        public string? SellToPostCode { get; set; }
        public string? BillToAddressLine1 { get; set; }
        public string? BillToAddressLine2 { get; set; }
        public string? BillToCity { get; set; }
        public string? BillToCountry { get; set; }
        public string? BillToState { get; set; }
        public string? BillToPostCode { get; set; }
        public string? ShipToAddressLine1 { get; set; }
        public string? ShipToAddressLine2 { get; set; }
        public string? ShipToCity { get; set; }
        public string? ShipToCountry { get; set; }
        public string? ShipToState { get; set; }
        public string? ShipToPostCode { get; set; }
        public string? ShortcutDimension1Code { get; set; }
        public string? ShortcutDimension2Code { get; set; }
        public string? CurrencyCode { get; set; }
        public string? OrderNumber { get; set; }
        public string? Salesperson { get; set; }
        public string? DisputeStatus { get; set; }
        /// <summary>
        /// These three values are held as text, not numbers, so code doing arithmetic with them
        /// must parse them first and handle null.
        /// </summary>
        public string? PricesIncludeTax { get; set; }
        public string? RemainingAmount { get; set; }
        public string? DiscountAmount { get; set; }
        public bool DiscountAppliedBeforeTax { get; set; }
        /// <summary>
        /// The three totals are decimals; nothing here checks that the excluding-tax and tax
        /// amounts add up to the including-tax amount.
        /// </summary>
        public decimal TotalAmountExcludingTax { get; set; }
        public decimal TotalTaxAmount { get; set; }
        public decimal TotalAmountIncludingTax { get; set; }
        public string? Status { get; set; }
        /// <summary>
        /// Non-nullable like the four dates above, so it reads as DateTime.MinValue when never set.
        /// </summary>
        public DateTime LastModifiedDateTime { get; set; }
        public string? PhoneNumber { get; set; }
        public string? Email { get; set; }
    }
}
