/*
 * Turns every line discount of every receipt into an order item adjustment, with or without a
 * voucher code. Each adjustment is linked to its discount ID and its movement ID.
 */
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using ZalleVel.MELRATRA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public class OrderItemAdjustmentMapper : ISalesforceMapper<SalesforceOrderItemAdjustment>
    {
        public IEnumerable<SalesforceOrderItemAdjustment> Map(List<Receipts> receipts)
        {
            // The amount is negated, so a discount of 5.00 becomes -5.00. The code and name come
            // from the promotion when there is one, otherwise from the discount cause, and they
            // are null when both are absent.
            return receipts.SelectMany(r => r.MovementsCollection.SelectMany<Movements, SalesforceOrderItemAdjustment>(rl => rl.MovementDiscountsCollection.Select<MovementDiscounts, SalesforceOrderItemAdjustment>(adj => new SalesforceOrderItemAdjustment()
            {
                Amount__c = Decimal.MinusOne * adj.DiscountValue, 
                Discount_code__c = adj.PromotionId?.Code ?? adj.DiscountCauseId?.Code, 
                Name = adj.PromotionId?.Name ?? adj.DiscountCauseId?.Name, 
                External_Order_ID__c = adj.MovementDiscountId, 
                Order_Item_External_Order_ID__c = adj.MovementId.MovementId 
            })));
        }
    }
}
