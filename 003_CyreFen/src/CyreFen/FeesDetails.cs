/*
 * Fee detail line: integration id, ledger and VAT reason codes, a nullable amount and a
 * non-nullable VAT amount.
 */
using System;

namespace CyreFen
{
    public class FeesDetails
    {
        public Guid integrationGUID { get; set; }

        public string? generalLedgerReasonCode { get; set; }

        public decimal? amount { get; set; }

        public string? vatReasonCode { get; set; }

        public decimal vatAmount { get; set; }
    }
}
