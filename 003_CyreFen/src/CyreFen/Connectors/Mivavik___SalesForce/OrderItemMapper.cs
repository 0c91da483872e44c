/*
 * Flattens receipts into one order item per movement line. Product descriptors come from the
 * line's style and product hierarchy. The receipt's transaction sign decides whether the line
 * counts as sold or returned.
 */
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using ZalleVel.HQC;
using ZalleVel.MELRATRA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyreFen.Connectors.Mivavik___SalesForce
{
    public class OrderItemMapper : ISalesforceMapper<SalesforceOrderItem>
    {
        /// <summary>
        /// On a sale only Quantity is set; on a return only Returned_Quantity is set, as the
        /// absolute value. The unit price is the gross unit value, before the line's discounts.
        /// </summary>
        public IEnumerable<SalesforceOrderItem> Map(List<Receipts> receipts)
        {
            // The name joins the product code and name with a hyphen, e.g. "A12-Shirt". Season
            // type 1 maps to "AI", 2 to "PE", and any other value to empty. A sign other than 1 or
            // -1 leaves both quantities null. The discount amount sums every discount on the line
            // and is 0 when there are none.
            return receipts.SelectMany(r => r.MovementsCollection.Select<Movements, SalesforceOrderItem>(rl => new SalesforceOrderItem()
            {
                Name = $"{rl.StyleId.ProductId.Code}-{rl.StyleId.ProductId.Name}",
                External_Order_ID__c = rl.MovementId,
                SKU__c = rl.StyleId.ExternalCode, 
                Line__c = rl.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.Code, 
                Type__c = rl.StyleId.ProductId.ProductSubfamilyId.Code, 
                Shape__c = rl.StyleId.ProductId.ProductTypeId.Code, 
                Season__c = rl.StyleId.ProductId.SeasonId.SeasonType == 1 ? "AI" : rl.StyleId.ProductId.SeasonId.SeasonType == 2 ? "PE" : string.Empty,
                Quantity__c = r.TransactionSign != 1 ? new Decimal?() : new Decimal?(rl.Quantity),
                Unit_Price__c = rl.GrossUnitValueVatIncluded, 
                Discount_Amount__c = rl.MovementDiscountsCollection.Sum<MovementDiscounts>(x => x.DiscountValue), 
                Returned_Quantity__c = r.TransactionSign != -1 ? new Decimal?() : new Decimal?(Math.Abs(rl.Quantity)), 
                Is_Returned__c = r.TransactionSign == -1, 
                Order_External_Id__c = r.ReceiptId 
            }));
        }
    }
}
