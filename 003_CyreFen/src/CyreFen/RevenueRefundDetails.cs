/*
 * Revenue or refund line: integration id, optional ledger reason code, amount and customer id.
 */
using System;
namespace CyreFen {
    public class RevenueRefundDetails {
        public Guid integrationGUID { get; set; }

        public string? generalLedgerReasonCode { get; set; }

        public decimal? amount { get; set; }

        public Guid? customerGUID { get; set; }
    }
}
