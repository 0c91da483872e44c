/*
 * Carries one MoneyMovementTypes row to the sync endpoint, with the store, the three accountant
 * key references and the POS payment type each sent as its key only.
 */
namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of MoneyMovementTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncMoneyMovementTypeDto
    {
        public int MoneyMovementTypeId { get; set; }
        public int? StoreIdStoreId { get; set; }
        public int? CashRegister { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// AutoMapper fills this by flattening from SourceAccountantKeyId.AccountantKeyId; a null
        /// reference leaves it null.
        /// </summary>
        public int? SourceAccountantKeyIdAccountantKeyId { get; set; }
        public int? DestinationAccountantKeyIdAccountantKeyId { get; set; }
        public bool IsEnabled { get; set; }
        public int? CauseAccountantKeyIdAccountantKeyId { get; set; }
        public bool IsDocumentMandatory { get; set; }
        public bool IsNameMandatory { get; set; }
        public int? PosPaymentTypeIdPosPaymentTypeId { get; set; }
        public bool? AllowChangePaymentType { get; set; }
        public string Code { get; set; }
    }
}
