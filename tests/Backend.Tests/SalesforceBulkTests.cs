/*
 * Seeds two loyalty receipts for one contact and runs the console operation
 * MIVAVIKSALESFORCECONNECTOR EXPORT-TRANSACTIONS. It then reads the org back with SOQL to check
 * that the receipt whose line has a style was upserted as an order with its item, the item's
 * discount adjustment and its payment. The receipt whose line has no style must stay in the
 * outgoing "Transactions"/"SalesForce" queue with one retry and the org's foreign-key error in its
 * notes. Prepare, Contact, Saved, Upsert, Soql and Timestamp come from SalesforceTests through the
 * static using, and the start value that Prepare returns bounds the saved timestamp.
 */
using CyreFen.ConnectorsServices;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;
using static Backend.Tests.SalesforceTests;

namespace Backend.Tests;

/// <summary>The bulk transaction export (partner MIVAVIKSALESFORCECONNECTOR) to the stand-in's org over HTTPS
/// (README: SSL_CERT_FILE).</summary>
[Collection("Console")]
public class SalesforceBulkTests
{
    [Fact]
    public void ExportTransactionsUpsertsTheLoyaltyReceiptsAndKeepsTheRefusedOnesQueued()
    {
        // These start empty and are assigned inside the Prepare callback, so they hold the real
        // keys by the time the assertions read them.
        Guid sent = Guid.Empty, refused = Guid.Empty, line = Guid.Empty;
        var (run, start) = Prepare(uow =>
        {
            var contact = Contact(uow, "Ada", "Lovelace");
            new FidelityCards(uow) { ContactId = contact, CardBarcode = "2000000000011", FidelityCardTypeId = new FidelityCardTypes(uow) { Code = "DYN", IsDynamicFidelityLevel = true } };
            var style = new Styles(uow) { Code = "ST1", ProductId = new Products(uow) { ProductId = "0001", Code = "P1", Name = "Round" } };
            // Each receipt has one movement at 45 gross and 40 net, a discount of 5 and a cash
            // payment of 40, so 45 - 5 = 40 matches TotalAmount.
            Receipts Receipt(Styles lineStyle)
            {
                var receipt = new Receipts(uow) { StoreId = uow.Query<Stores>().Single(), ContactId = contact, ReceiptNumber = 7, CreateTime = DateTime.Now, ReceivedTime = DateTime.Now, TransactionSign = 1, TotalAmount = 40 };
                var movement = new Movements(uow) { ReceiptId = receipt, StyleId = lineStyle, Quantity = 1, GrossUnitValueVatIncluded = 45, NetUnitValueVatIncluded = 40 };
                new MovementDiscounts(uow) { MovementId = movement, DiscountValue = 5 };
                new ReceiptPayments(uow) { ReceiptId = receipt, PosPaymentTypeId = new PosPaymentTypes(uow) { Code = "CASH", Name = "Cash" }, Amount = 40 };
                // The card field takes the contact's key, read through Saved.
                receipt.FidelityCardId = Saved(uow, contact).ContactId;
                line = Saved(uow, movement).MovementId;
                return receipt;
            }
            refused = Receipt(null).ReceiptId; // a line with no style: the item is not sent, so its discount refers to nothing
            sent = Receipt(style).ReceiptId;
            // Puts the contact in the org as an Account whose External_Id__c is the contact's key,
            // so the exported order has a customer to refer to.
            Upsert("Account", "External_Id__c", new { External_Id__c = contact.ContactId.ToString(), LastName = "Lovelace" });
        });

        run.Run("MIVAVIKSALESFORCECONNECTOR", "EXPORT-TRANSACTIONS");

        // The order's External_Order_ID__c is the receipt key, and its total is the receipt's 40
        // with two decimals.
        var order = Assert.Single(Soql($"Select Id,Total_Amount__c From Order__c where External_Order_ID__c='{sent}'"));
        Assert.Equal("40.00", order["Total_Amount__c"].ToString());
        // The item name joins the product's code and name, P1 and Round, and its unit price is the
        // 45 gross value.
        var item = Assert.Single(Soql($"Select Id,Name,Order__c,Unit_Price__c From Order_Item__c where External_Order_ID__c='{line}'"));
        Assert.Equal(("P1-Round", order["Id"].ToString(), "45.00"), (item["Name"].ToString(), item["Order__c"].ToString(), item["Unit_Price__c"].ToString()));
        // The movement's discount of 5 reaches the org as an adjustment of -5.00 on the item.
        Assert.Equal("-5.00", Assert.Single(Soql($"Select Amount__c From Order_Item_Adjustment__c where Order_Item__c='{item["Id"]}'"))["Amount__c"].ToString());
        Assert.Equal("40.00", Assert.Single(Soql($"Select Amount__c From Payment__c where Order__c='{order["Id"]}'"))["Amount__c"].ToString());
        using var uow = run.Open();
        var queued = Assert.Single(new DocumentServices(uow).QueueGet("Transactions", "SalesForce"));
        // Only the refused receipt is left in the queue, with RetryCount 1 after this single run.
        Assert.Equal((refused.ToString(), 1), (queued.InternalKey, queued.RetryCount));
        Assert.Contains("Foreign key external ID", queued.Notes);
        // The TransactionsOut timestamp must have moved to at least the moment Prepare returned.
        Assert.True(Timestamp(run, "MIVAVIKSALESFORCECONNECTOR", "TransactionsOut") >= start);
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(run.Root, "data", "connectors", "MivavikSalesForceExport"), "SalesforceOrder_*.csv"));
    }
}
