/*
 * Flat record of a money movement at a store register. Each referenced entity (store, company,
 * cause, source and destination accounts, payment, creating user, movement type) appears with both
 * its numeric id or Guid and its code.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class MoneyMovementsDto
    {
        public Guid MoneyMovementId { get; set; }
        public Guid InternalId { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
        public int CompanyId { get; set; }
        public string CompanyCode { get; set; }
        public int CashRegister { get; set; }
        public DateTime CreateTime { get; set; }
        public int CauseId { get; set; }
        public string CauseCode { get; set; }
        public string CauseValue { get; set; }
        public int SourceAccountId { get; set; }
        public string SourceAccountCode { get; set; }
        public int DestinationAccountId { get; set; }
        public string DestinationAccountCode { get; set; }
        public int PaymentId { get; set; }
        public string PaymentCode { get; set; }
        public string PaymentName { get; set; }
        public decimal Amount { get; set; }
        public Guid CreateUserId { get; set; }
        public string CreateUserCode { get; set; }
        /// <summary>
        /// Only Notes and PaymentTypeCode are marked nullable among the string members.
        /// </summary>
        public string? Notes { get; set; }
        public int MoneyMovementTypeId { get; set; }
        public string MoneyMovementTypeCode { get; set; }
        public string? PaymentTypeCode { get; set; }
    }
}
