/*
 * Builds a loyalty transaction record from a Receipts entity. It copies the receipt's identity,
 * store, register and total, then derives a net points figure and a transaction type from the
 * receipt's type character and sign.
 */
using ZalleVel.MELRATRA;
using DevExpress.Xpo;

namespace SydaBex.Models
{
    public class FidelityTransactionDto
    {
        public Guid TransactionId { get; set; }
        public int TransactionNumber { get; set; }
        public DateTime CreateTime { get; set; }
        public int StoreId { get; set; }
        public int CashRegister { get; set; }
        public decimal? Points { get; set; }
        public string StoreCode { get; set; }
        public decimal TransactionTotalAmount { get; set; }
        public DateTime TransactionDateTime { get; set; }
        public FidelityTransactionTypes FidelityTransactionType { get; set; }

        public FidelityTransactionDto(UnitOfWork uow, Receipts model)
        {
            TransactionId = model.ReceiptId;
            TransactionNumber = model.ReceiptNumber;
            CreateTime = model.CreateTime;
            StoreId = model.StoreId.StoreId;
            StoreCode = model.StoreId.Code;
            CashRegister = model.CashRegister;
            // Net points are gained points times the sign, minus used points, with null counting
            // as zero. For example, GainedPoints 10, UsedPoints 3 and TransactionSign -1 give 10 ×
            // -1 − 3 = -13.
            Points = (decimal)((model.GainedPoints ?? 0) * model.TransactionSign - (model.UsedPoints ?? 0));
            TransactionTotalAmount = model.TotalAmount;
            // TransactionDateTime gets the same value as CreateTime.
            TransactionDateTime = model.CreateTime;

            // Receipt type is tested before the sign, so 'V' and 'P' receipts are classed by type
            // whatever their sign.
            if (model.ReceiptType == 'V')
            {
                FidelityTransactionType = FidelityTransactionTypes.PointsToVoucherRedemption;
               
            }
            else if (model.ReceiptType == 'P')
            {
                FidelityTransactionType = FidelityTransactionTypes.PointsAdjustment;
               
            }
            else
            {
                // Only a sign of exactly -1 makes a return; any other value, including 0, is
                // classed as a sale.
                if (model.TransactionSign == -1)
                {
                    FidelityTransactionType = FidelityTransactionTypes.Return;
                    
                }
                else
                {
                    FidelityTransactionType = FidelityTransactionTypes.Sale;
                
                }
            }
        }

        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public FidelityTransactionDto()
        {
        }
    }
}
