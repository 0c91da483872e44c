/*
 * Same transaction shape as EngageCRMStoreTransaction, but every amount and quantity is a string
 * and shipping and payment fields are left out.
 */
using System;
using System.Collections.Generic;

namespace CyreFen.Connectors.Dradaren_EngageCRM.Models
{
    public class EngageCRMStoreTransactionSimple
    {
        public string TransactionNumber { get; set; }
        public string AccountNumber { get; set; }
        public string Workstation { get; set; }
        public DateTime TransactionDate { get; set; }
        public string LoyaltyCardNumber { get; set; }
        /// <summary>
        /// As text, the number format is the caller's choice: 12.5m gives "12.5" under
        /// InvariantCulture and "12,5" under Italian culture.
        /// </summary>
        public string TotalAmount { get; set; }
        public string DiscountAmount { get; set; }
        public string Quantity { get; set; }
        public string EmployeeNumber { get; set; }
        public string ExternalKey { get; set; }
        /// <summary>
        /// Null until a list is assigned.
        /// </summary>
        public List<EngageCRMStoreTransactionSimpleRow> Rows { get; set; }
    }

    public class EngageCRMStoreTransactionSimpleRow
    {
        public string RowNumber { get; set; }
        public string ProductCode { get; set; }
        public string ReasonCode { get; set; }
        public string ReasonDescription { get; set; }
        public string Amount { get; set; }
        public string Quantity { get; set; }
        public string Currency { get; set; }
        public string DiscountAmount { get; set; }
    }

}
