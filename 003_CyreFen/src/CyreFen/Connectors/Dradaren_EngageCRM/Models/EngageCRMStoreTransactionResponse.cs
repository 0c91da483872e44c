/*
 * Reply to a store transaction call: status fields such as IsSuccessful, ResultCode and
 * ErrorMessage, plus the transaction echoed back in Item. Item and its rows add ids like
 * TransactionHeaderId, AccountId and ProductId. Amounts here are float and quantities are int,
 * while the request model uses decimal.
 */
using System;

namespace CyreFen.Connectors.Dradaren_EngageCRM.Models
{
    public class EngageCRMStoreTransactionResponse
    {
        /// <summary>
        /// Item is a reference that stays null unless it is set, so check it before reading Rows or
        /// any ids.
        /// </summary>
        public Item Item { get; set; }
        public bool IsSuccessful { get; set; }
        public string AdditionalInfo { get; set; }
        public string ResultCode { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime TokenExpiration { get; set; }
        public int AuthTokenTTL { get; set; }
        /// <summary>
        /// Typed object, like NextToken and several Item fields, so a reader must check or cast the
        /// runtime type before using the value.
        /// </summary>
        public object AccessTokenTTL { get; set; }
        public object NextToken { get; set; }
    }

    public class Item
    {
        public string TransactionHeaderId { get; set; }
        public string TransactionCode { get; set; }
        public string TransactionNumber { get; set; }
        public string TransactionType { get; set; }
        public string AccountId { get; set; }
        public object AccountNumber { get; set; }
        public string Workstation { get; set; }
        public DateTime TransactionDate { get; set; }
        public string LoyaltyCardId { get; set; }
        public string LoyaltyCardNumber { get; set; }
        /// <summary>
        /// TotalAmount, SubTotal and DiscountAmount are float, so decimal totals from the request
        /// are converted rather than matched exactly when they are compared.
        /// </summary>
        public float TotalAmount { get; set; }
        public float SubTotal { get; set; }
        public float DiscountAmount { get; set; }
        public int Quantity { get; set; }
        public object EmployeeNumber { get; set; }
        public object Points { get; set; }
        /// <summary>
        /// An array rather than a List, and null unless it is assigned.
        /// </summary>
        public EngageCRMStoreTransactionResponseRow[] Rows { get; set; }
    }

    public class EngageCRMStoreTransactionResponseRow
    {
        public string TransactionHeaderId { get; set; }
        public string RowNumber { get; set; }
        public string ProductId { get; set; }
        public string ProductCode { get; set; }
        public string ReasonCode { get; set; }
        public string ReasonDescription { get; set; }
        public bool IsReversal { get; set; }
        public float Amount { get; set; }
        public int Quantity { get; set; }
        public string Currency { get; set; }
        public float DiscountAmount { get; set; }
        public object PromoCode { get; set; }
        public object VoucherCode { get; set; }
    }
}
