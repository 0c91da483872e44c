/*
 * Payment line of a receipt: payment type by id, code and optional external code, the amount, and
 * an optional voucher code.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class ReceiptPaymentDto
    {
        public Guid ReceiptPaymentId { get; set; }
        public int PaymentTypeId { get; set; }
        public string PaymentTypeCode { get; set; }
        public string? PaymentTypeExternalCode { get; set; }
        public decimal Amount { get; set; }
        public string? VoucherCode { get; set; }
    }
}
