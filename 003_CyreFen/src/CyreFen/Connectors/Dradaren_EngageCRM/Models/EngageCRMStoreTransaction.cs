/*
 * Plain property bags with no logic for one store transaction sent to EngageCRM: a header holding
 * decimal totals plus a Rows list with one entry per line item.
 */
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.Dradaren_EngageCRM.Models
{
    public class EngageCRMStoreTransaction
    {
        public string AccountNumber { get; set; }
        /// <summary>
        /// This field, DiscountAmount and ShippingCost are nullable, so they can stay null instead
        /// of defaulting to zero; unlike the other two, this one is int.
        /// </summary>
        public int? CashOnDeliveryCost { get; set; }
        public bool ClickAndCollect { get; set; }
        public string ClickAndCollectStore { get; set; }
        public decimal? DiscountAmount { get; set; }
        public string EmployeeNumber { get; set; }
        public string ExternalKey { get; set; }
        public string LoyaltyCardNumber { get; set; }
        public string OrderState { get; set; }
        public string PaymentType { get; set; }
        public decimal Quantity { get; set; }
        public string RelatedTransactionCode { get; set; }
        /// <summary>
        /// Not initialised, so Rows is null on a new instance until a list is assigned, and calling
        /// Add before that throws.
        /// </summary>
        public List<EngageCRMStoreTransactionRow> Rows { get; set; }
        public decimal? ShippingCost { get; set; }
        public decimal SubTotal { get; set; }
        public string DradarenClubServiceProduct { get; set; }
        public string DradarenClubTermsAndConditionAcceptance { get; set; }
        public decimal TotalAmount { get; set; }
        public DateTime TransactionDate { get; set; }
        public string TransactionNumber { get; set; }
        public string Workstation { get; set; }
    }

    public class EngageCRMStoreTransactionRow
    {
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Unlike the header's DiscountAmount, this one is not nullable and defaults to 0.
        /// </summary>
        public decimal DiscountAmount { get; set; }
        public string ProductCode { get; set; }
        public decimal Quantity { get; set; }
        public string ReasonCode { get; set; }
        public string ReasonDescription { get; set; }
        public string RowNumber { get; set; }
    }
}
