/*
 * Turns receipts into coupon records, one for each line discount that carries a voucher code.
 * Discounts with a null voucher code are dropped. Each record is linked to its receipt and to the
 * movement the discount belongs to.
 */
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using ZalleVel.MELRATRA;
using System.Collections.Generic;
using System.Linq;


namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public class CouponMapper : ISalesforceMapper<SalesforceCoupon>
    {
        public IEnumerable<SalesforceCoupon> Map(List<Receipts> receipts)
        {
            // The voucher code fills both the code and the description, and every record gets the
            // fixed type "Discount". A receipt with no voucher discounts adds nothing to the
            // result.
            return receipts.SelectMany(
                r => r.MovementsCollection.SelectMany<Movements, SalesforceCoupon>(
                    rl => rl.MovementDiscountsCollection.Where<MovementDiscounts>(
                        x => x.VoucherCode != null).Select<MovementDiscounts, SalesforceCoupon>(
                            c => new SalesforceCoupon()
                            {
                                CouponCode__c = c.VoucherCode,
                                Order_External_Id__c = r.ReceiptId,
                                Description__c = c.VoucherCode,
                                Type__c = "Discount",
                                Order_item_External_Id__c = c.MovementId.MovementId,
                                Amount__c = c.DiscountValue
                            })));
        }
    }
}
