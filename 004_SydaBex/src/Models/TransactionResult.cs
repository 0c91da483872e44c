/*
 * Result of a loyalty transaction: its id, a voucher code, and the point balances before and
 * after, both nullable.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class TransactionResult{
        public Guid FidelityTransactionId { get; set; }
        public string GeneratedVoucherCode { get; set; }
        public decimal? OldBalance { get; set; }
        public decimal? NewBalance { get; set; }
    }
}
