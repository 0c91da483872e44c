/*
 * Runs the MIVAVIKSAPCONNECTOR export through ConsoleRun against receipts seeded in its database.
 * It then checks the PosLog XML for each receipt, read back from the StandIn server by receipt
 * number. The Receipt and Style helpers build receipts with their movements and payments, while
 * Posted, Line and Number read the IXRetail elements back as documents, tuples and decimals. The
 * test also checks the files written to the OUT folder. Finally, it checks that a receipt without
 * lines stays in the Receipts queue for SAP with one retry counted.
 */
using CyreFen.ConnectorsServices;
using DevExpress.Xpo;
using System.Globalization;
using System.Xml.Linq;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Console")]
public class MivavikSapPosLogTests
{
    /// <summary>
    /// The XML namespace of every PosLog element the test reads.
    /// </summary>
    static readonly XNamespace ix = "http://www.nrf-arts.org/IXRetail/namespace/";

    [Fact]
    public async Task ReceiptsArePostedAsPosLogAndLeaveTheQueueUnlessRefused()
    {
        StandIn.Start();
        var run = new ConsoleRun();
        Guid empty;
        using (var uow = run.Open())
        {
            var cash = new PosPaymentTypes(uow) { Code = "CASH", CategoryCode = "CASH", ExternalCode = "CASH" };
            var card = new PosPaymentTypes(uow) { Code = "EFT", CategoryCode = "EFT", ExternalCode = "CARD" };
            var ticket = new PosPaymentTypes(uow) { Code = "TKT", CategoryCode = "TICKET", ExternalCode = "TKT" };
            var voucher = new PosPaymentTypes(uow) { Code = "VCH", CategoryCode = "VOUCHER", ExternalCode = "VCH" };
            new Vouchers(uow) { VoucherCode = "V017", DiscountValue = 30m }; // no generator
            Styles shirt = Style(uow, "S017", "SHIRT-M"), belt = Style(uow, "B017", "BELT-U"), set = Style(uow, "T017", "TIE&PIN");
            // Sale 1701 has two shirts at 50 and a belt at 30, paid with 100 in cash and 30 by
            // card.
            Receipt(uow, 1701, 1, [(shirt, 2, 50m), (belt, 1, 30m)], [(cash, 100m), (card, 30m)]);
            // 1702 returns one shirt, and 1707 is the sale it refers to, moved to register 2 on
            // the previous day so that the link must carry those values.
            var returned = Receipt(uow, 1702, -1, [(shirt, 1, 50m)], [(cash, 50m)]);
            var earlier = Receipt(uow, 1707, 1, [(shirt, 1, 50m)], [(cash, 50m)]);
            (earlier.CashRegister, earlier.Day) = (2, DateTime.Today.AddDays(-1)); // the returned shirt: sold the day before at register 2
            // 1703 has a payment but no lines, so the export refuses it and leaves it queued.
            var refused = Receipt(uow, 1703, 1, [], [(cash, 20m)]);
            // The ampersand in TIE&PIN has to survive XML escaping and read back unchanged.
            Receipt(uow, 1704, 1, [(set, 1, 40m)], [(cash, 40m)]);
            // A payment of category TICKET is written as a Voucher element with a gift certificate
            // type code.
            Receipt(uow, 1705, 1, [(belt, 1, 30m)], [(ticket, 30m)]);
            Receipt(uow, 1706, 1, [(belt, 1, 30m)], [(voucher, 30m)]).ReceiptPaymentsCollection.Single().VoucherCode = "V017";
            uow.CommitChanges();
            // The return's link needs earlier's MovementId, which is read only after the first
            // commit has stored the movements; the second commit saves the link.
            returned.MovementsCollection.Single().ReturnProductMovementId = earlier.MovementsCollection.Single().MovementId;
            uow.CommitChanges();
            empty = refused.ReceiptId;
        }

        run.Run("MIVAVIKSAPCONNECTOR", "EXPORT");

        var sale = await Posted(1701);
        // ExtendedAmount is quantity times price, for example 2 × 50 = 100 for the shirts.
        Assert.Equal([("SHIRT-M", 2m, 100m), ("BELT-U", 1m, 30m)], sale.Descendants(ix + "Sale").Select(Line));
        Assert.Equal([100m, 30m], sale.Descendants(ix + "Tender").Select(t => Number(t, "Amount")));
        var refund = await Posted(1702);
        // A return carries a negative quantity and a negative tender amount.
        Assert.Equal(("SHIRT-M", -1m, 50m), Line(Assert.Single(refund.Descendants(ix + "Return"))));
        Assert.Equal(-50m, Number(Assert.Single(refund.Descendants(ix + "Tender")), "Amount"));
        var link = Assert.Single(refund.Descendants(ix + "TransactionLink"));
        // The link points at store 001, register 2, receipt 1707, its first line and yesterday's
        // business day.
        Assert.Equal(new[] { "001", "2", "1707", "1", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") },
            new[] { "RetailStoreID", "WorkstationID", "SequenceNumber", "LineItemSequenceNumber", "BusinessDayDate" }.Select(n => link.Element(ix + n).Value));
        var vat = Assert.Single(refund.Descendants(ix + "LineItem").Elements(ix + "Tax"));
        // The tax on the 50 gross line at 22% is 50 × 22 / 122 = 9.016, written as 9.02, with the
        // gross 50 as the taxable amount.
        Assert.Equal((50m, 9.02m), (Number(vat, "TaxableAmount"), Number(vat, "Amount")));
        Assert.Null(await Posted(1703));
        Assert.Equal(("TIE&PIN", 1m, 40m), Line(Assert.Single((await Posted(1704)).Descendants(ix + "Sale"))));
        Assert.Equal("dtv:GiftShoppingCenterCert", Assert.Single((await Posted(1705)).Descendants(ix + "Voucher")).Attribute("TypeCode").Value);
        Assert.Equal(30m, Number(Assert.Single((await Posted(1706)).Descendants(ix + "Tender")), "Amount"));

        var files = Directory.GetFiles(Path.Combine(run.Root, "data", "connectors", "OUT")).Select(Path.GetFileName);
        // Each of 1701, 1702 and 1703 leaves exactly one file, the refused 1703 included.
        Assert.All(new[] { 1701, 1702, 1703 }, n => Assert.Single(files, f => f.StartsWith($"PosLog.001.1.{n}.")));
        using var check = run.Open();
        // Only the refused receipt remains queued, keyed by its ReceiptId, with one retry and a
        // note giving the reason.
        var queued = Assert.Single(new DocumentServices(check).QueueGet("Receipts", "SAP"));
        Assert.Equal((empty.ToString(), 1), (queued.InternalKey, queued.RetryCount));
        Assert.Contains("no sale or return line", queued.Notes);
    }

    /// <summary>
    /// Fetches the document for a receipt number from StandIn under store 001 and register 1; any
    /// non-success status yields null.
    /// </summary>
    static async Task<XDocument> Posted(int number)
    {
        using var client = new HttpClient();
        var response = await client.GetAsync($"{StandIn.Url}/sap/PosLogService/001/1/{number}");
        return response.IsSuccessStatusCode ? XDocument.Parse(await response.Content.ReadAsStringAsync()) : null;
    }

    static (string, decimal, decimal) Line(XElement item) => (item.Element(ix + "ItemID").Value, Number(item, "Quantity"), Number(item, "ExtendedAmount"));

    static decimal Number(XElement parent, string name) => decimal.Parse(parent.Element(ix + name).Value, CultureInfo.InvariantCulture);

    static Styles Style(UnitOfWork uow, string productId, string code) =>
        new Styles(uow) { Code = code, ProductId = new Products(uow) { ProductId = productId, Code = productId, Name = code } };

    /// <summary>
    /// Expects a store with key 1, a Vats row with key 1 and at least one user in the database;
    /// movement row indexes start at 1 in line order.
    /// </summary>
    static Receipts Receipt(UnitOfWork uow, int number, int sign, (Styles style, int quantity, decimal price)[] lines, (PosPaymentTypes type, decimal amount)[] payments)
    {
        var store = uow.GetObjectByKey<Stores>(1);
        var cashier = uow.Query<SecuritySystemUser>().First();
        var receipt = new Receipts(uow)
        {
            ReceiptNumber = number, StoreId = store, CashRegister = 1, TransactionSign = sign, CashierUserId = cashier,
            CreateTime = DateTime.Now, Day = DateTime.Today, ReceivedTime = DateTime.Now, ReceiptType = 'S'
        };
        short row = 0;
        foreach (var (style, quantity, price) in lines)
            new Movements(uow)
            {
                ReceiptId = receipt, ReceiptNumber = number, ReceiptRowIndex = ++row, StoreId = store, StyleId = style, CashierUserId = cashier,
                Quantity = quantity, GrossUnitValueVatIncluded = price, NetUnitValueVatIncluded = price,
                VatId = uow.GetObjectByKey<Vats>(1), VatRate = 22
            };
        foreach (var (type, amount) in payments)
            new ReceiptPayments(uow) { ReceiptId = receipt, PosPaymentTypeId = type, Amount = amount };
        return receipt;
    }
}
