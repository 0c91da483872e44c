/*
 * One transaction line with line and receipt ids, product references, integer quantity, net value
 * and cost, discount and notes; its type tag class is nested inside it.
 */
namespace CyreFen
{
    public class TransactionItemRecord
    {
        public TransactionItemAttributes attributes { get; set; }
        public string ReceiptLineId__c { get; set; }
        public string ReceiptId__c { get; set; }
        public string XCC_ProductId__c { get; set; }
        public string XCC_Product__c { get; set; }
        /// <summary>
        /// Quantity is an int, so fractional quantities can't be held here.
        /// </summary>
        public int XCC_Quantity__c { get; set; }
        public decimal XCC_NetUnitValueVatIncluded__c { get; set; }
        public decimal XCC_NetUnitCostVatIncluded__c { get; set; }
        public decimal XCC_DiscountValue__c { get; set; }
        public string XCC_Notes__c { get; set; }


        public class TransactionItemAttributes
        {
            public string type => "XCC_Transaction_Item__c";

        }
    }
}
