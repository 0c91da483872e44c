/*
 * Emits one payment record per receipt payment, linked to its receipt by ID. The voucher code is
 * worked out per payment by GetVoucherCode.
 */
using DevExpress.Xpo;
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using ZalleVel.MELRATRA;
using System.Collections.Generic;
using System.Linq;

namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public class PaymentMapper : ISalesforceMapper<SalesforcePayment>
    {
        public IEnumerable<SalesforcePayment> Map(List<Receipts> receipts)
        {
            return receipts.SelectMany(r => r.ReceiptPaymentsCollection.Select<ReceiptPayments, SalesforcePayment>(p => new SalesforcePayment()
            {
                External_Id__c = $"{p.ReceiptPaymentId}",
                Description__c = p.PosPaymentTypeId.Name,
                Payment_code__c = p.PosPaymentTypeId.Code,
                Amount__c = p.Amount,
                Order_External_Id__c = r.ReceiptId,
                Voucher_code__c = GetVoucherCode(p)
            }));
        }

        /// <summary>
        /// Returns the payment's own voucher code when it has one. For a return whose notes are
        /// "MIX", it looks up the sale receipt with sign 1, the same number, store, cash register
        /// and day, and returns the barcode of that receipt's first movement. It returns null when
        /// no such receipt or movement exists.
        /// </summary>
        private string GetVoucherCode(ReceiptPayments payment)
        {
            if (payment.VoucherCode != null)
                return payment.VoucherCode;
            if (payment.ReceiptId.TransactionSign == -1 && payment.ReceiptId.Notes == "MIX")
            {
                Receipts principalReceipt = payment.Session.Query<Receipts>().FirstOrDefault<Receipts>(r => r.ReceiptNumber == payment.ReceiptId.ReceiptNumber && r.StoreId == payment.ReceiptId.StoreId && r.CashRegister == payment.ReceiptId.CashRegister && r.Day == payment.ReceiptId.Day && r.TransactionSign == 1);
                if (principalReceipt != null)
                    return principalReceipt.MovementsCollection.FirstOrDefault<Movements>()?.Barcode;
            }
            return null;
        }
    }
}
