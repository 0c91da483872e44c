/*
 * Builds one order header per receipt. It totals the line discounts to rebuild the pre-discount
 * subtotal and splits out the loyalty share. For returns it runs a query through the receipt's
 * session to find the receipt of the original sale. Like the other mappers, it returns a lazy
 * sequence, so these queries run only when the result is enumerated.
 */
using DevExpress.Xpo;
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using ZalleVel.HQC;
using ZalleVel.MELRATRA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public class OrderMapper : ISalesforceMapper<SalesforceOrder>
    {
        public IEnumerable<SalesforceOrder> Map(List<Receipts> receipts)
        {
            return receipts.Select(r =>
            {
                // Sum of all discounts across every line, e.g. 20 when the lines carry 12 and 8.
                decimal totalDiscountToExclude = r.MovementsCollection.SelectMany<Movements, MovementDiscounts>(m => m.MovementDiscountsCollection).Sum<MovementDiscounts>(x => x.DiscountValue);
                // Because && binds tighter than ||, a discount counts as loyalty if its
                // promotion's card type is a dynamic fidelity level or if the promotion type code
                // is "HB". Either one is enough.
                decimal loyalty_Discount = r.MovementsCollection.SelectMany<Movements, MovementDiscounts>(m => m.MovementDiscountsCollection).Where<MovementDiscounts>(x => x.PromotionId != null && x.PromotionId.CardTypeId != null && x.PromotionId.CardTypeId.IsDynamicFidelityLevel || x.PromotionId != null && x.PromotionId.PromotionTypeId != null && x.PromotionId.PromotionTypeId.Code == "HB").Sum<MovementDiscounts>(x => x.DiscountValue);

                // The subtotal adds the discounts back to the total, so a total of 80 with
                // discounts of 20 gives 100. The discount amount excludes loyalty, so 20 with 5 of
                // loyalty gives 15. The order number is the store code followed by the receipt
                // number zero-padded to 8 digits, e.g. "S1" and 42 give "S100000042". The return
                // amount is 0 only when the sign is 1. The gift flag is set when some line has a
                // row discount and a net unit value of at most 0.01. On returns, notes of "MIX"
                // give "StoreCredit".
                return new SalesforceOrder()
                {
                    Order_Number__c = $"{r.StoreId.ExternalCode}{r.ReceiptNumber.ToString().PadLeft(8, '0')}",
                    External_Order_ID__c = r.ReceiptId.ToString(),
                    Account_External_Id__c = r.ContactId?.ContactId.ToString() ?? string.Empty,
                    Order_Date__c = r.CreateTime,
                    Order_Channel__c = "Retail",
                    Store_External_Id__c = r.StoreId.ExternalCode,
                    Order_Status__c = "Delivered",
                    Payment_Status__c = "Paid",
                    Subtotal_Amount__c = r.TotalAmount + totalDiscountToExclude,
                    Discount_Amount__c = totalDiscountToExclude - loyalty_Discount,
                    Loyalty_Discount__c = loyalty_Discount,
                    Total_Amount__c = r.TotalAmount,
                    Is_Returned__c = r.TransactionSign == -1,
                    CurrencyIsoCode = "EUR",
                    Return_Amount__c = r.TransactionSign == 1 ? 0 : r.TotalAmount,
                    Gift_Flag__c = r.MovementsCollection.Any(x => x.RowDiscountValue > 0 && x.NetUnitValueVatIncluded <= 0.01M),
                    Shipping_Type__c = "Store",
                    Return_Type__c = r.TransactionSign == -1 ? (r.Notes == "MIX" ? "StoreCredit" : (r.Notes != "MIX " ? "Reso in Store" : string.Empty)) : string.Empty,
                    // Se è un reso, cerco il movimento originale per recuperare l’ID dello scontrino
                    Parent_Order_External_Order_ID__c = r.TransactionSign == -1
                        ? r.MovementsCollection.FirstOrDefault(m => m.ReturnProductMovementId != null)?.ReturnProductMovementId is Guid movementGuid
                        ? r.Session.Query<Movements>().FirstOrDefault(x => x.MovementId == movementGuid)?.ReceiptId.ReceiptId
                        : null
                        : null
                };
            });
        }
    }
}
