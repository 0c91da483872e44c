/*
 * Tests the console's click-and-collect connector in both directions. The import test seeds a
 * shop, customer and product, then drops semicolon-separated order files into ImportOrders. The
 * export test seeds orders with a SPE action and reads the status CSV written to ExportOrders.
 * Each test commits its seed data before calling run.Run, runs the command twice to show that a
 * repeat run adds nothing, and then checks the database and the folders.
 */
using System.Globalization;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// xUnit runs the test classes of one collection one after another, so this class never runs at the
/// same time as another "Console" class.
/// </summary>
[Collection("Console")]
public class ClickAndCollectTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own ConsoleRun.
    /// </summary>
    readonly ConsoleRun run = new();

    /// <summary>
    /// For example, Folder("ImportOrders") gives
    /// run.Root/data/connectors/ClickAndCollect/ImportOrders.
    /// </summary>
    string Folder(string name) => Path.Combine(run.Root, "data", "connectors", "ClickAndCollect", name);

    /// <summary>Shop 002, a customer and a product with one style.</summary>
    static (Stores store, Contacts customer) Shop(UnitOfWork uow)
    {
        // The code P001 is the product field of every order line below.
        var product = new Products(uow) { ProductId = "0001", Code = "P001", Name = "Shirt" };
        new Styles(uow) { ProductId = product, ColorId = uow.GetObjectByKey<Colors>(1), SizeId = uow.GetObjectByKey<Sizes>(1) };
        // Rows with key 1 must already exist for the color, size, company and country. Nothing is
        // saved until the caller commits.
        return (new Stores(uow) { Code = "002", CompanyId = uow.GetObjectByKey<Companies>(1) }, new Contacts(uow) { FirstName = "Anna", CountryId = uow.GetObjectByKey<Countries>(1) });
    }

    [Fact]
    public void ImportReadsEachOrderFileIntoAnOrderAndMovesTheFilesToDone()
    {
        Guid customer;
        using (var uow = run.Open())
        {
            var shop = Shop(uow);
            // The commit comes before the console runs, so that its run can read these rows.
            uow.CommitChanges();
            customer = shop.customer.ContactId;
        }
        Directory.CreateDirectory(Folder("ImportOrders"));
        // The fields are: record type, external code, day (yyyyMMdd), customer, shop code, product
        // code, quantity, unit price and note. CCXX9 is an unknown type, so the line is reported
        // and skipped, and WEB1 keeps a single detail.
        File.WriteAllLines(Path.Combine(Folder("ImportOrders"), "order1.csv"), [$"CCAC1;WEB1;20261210;{customer};002;P001;2;19.99;gift", $"CCXX9;WEB1;20261210;{customer};002;P001;1;19.99;"]);
        // BLAC1 follows CCAC1 for the same order WEB2. It moves the order to SentFromMainStore
        // with a SPE action, and it adds no amount, because the total stays 19.99.
        File.WriteAllLines(Path.Combine(Folder("ImportOrders"), "order2.csv"), [$"CCAC1;WEB2;20261211;{customer};002;P001;1;19.99;", $"BLAC1;WEB2;20261211;{customer};002;P001;1;19.99;"]);
        // No CCAC1 line comes before this BLAC1, so no WEB3 order exists, and the run reports the
        // delivery as not found.
        File.WriteAllLines(Path.Combine(Folder("ImportOrders"), "order3.csv"), [$"BLAC1;WEB3;20261211;{customer};002;P001;1;19.99;"]);
        // No WEB4 order is created, yet the file still moves to DONE.
        File.WriteAllLines(Path.Combine(Folder("ImportOrders"), "order4.csv"), [$"CCAC1;WEB4;20261211;{customer};XX;P001;1;19.99;"]); // a shop the back office doesn't know

        // A server whose culture writes decimals with a comma reads the files' dot decimals all the same.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("it-IT");
        string output;
        try
        {
            output = run.Run("CLICKANDCOLLECTIOMANAGER", "IMPORT-CCORDERS");
            // The first run has moved every file out of the folder, so this second run must leave
            // the two orders as they are. Only the first run's output is checked.
            run.Run("CLICKANDCOLLECTIOMANAGER", "IMPORT-CCORDERS");
        }
        finally { CultureInfo.CurrentCulture = culture; }

        Assert.Contains("Unknown record type: CCXX9", output);
        Assert.Contains("The order for delivery BLAC1 was not found", output);
        using var check = run.Open();
        // Sorting by external code puts WEB1 at index 0 and WEB2 at index 1.
        var orders = check.Query<Orders>().OrderBy(o => o.ExternalCode).ToList();
        // 39.98 = 2 × 19.99 at the it-IT culture, which shows that the dot decimals were read
        // correctly.
        Assert.Equal([("WEB1", OrderSaleState.Validated, 39.98m, new DateTime(2026, 12, 10)), ("WEB2", OrderSaleState.SentFromMainStore, 19.99m, new DateTime(2026, 12, 11))],
            orders.Select(o => (o.ExternalCode, o.SaleState, o.NetValueVatIncluded.Value, o.CreateTime)));
        Assert.Equal((2m, "gift", customer), (orders[0].OrderDetailsCollection.Single().OrderedQuantity, orders[0].Notes, orders[0].CreateContactId.ContactId));
        Assert.Equal("SPE", orders[1].OrderActionsCollection.Single().ActionType);
        var service = new SydaBex.Services.OrderService(check);
        // The order service reads back VLD for the validated order and SPE for the sent one.
        Assert.Equal(["VLD", "SPE"], orders.Select(o => service.GetAsync(o.OrderId).Result.ActionType));
        Assert.Empty(Directory.GetFiles(Folder("ImportOrders")));
        // All four files arrive in DONE, including the ones whose lines failed.
        Assert.Equal(4, Directory.GetFiles(Path.Combine(Folder("ImportOrders"), "DONE")).Length);
    }

    [Fact]
    public void ExportWritesTheStatusOfEachClickAndCollectOrderActionOnce()
    {
        Guid customer;
        using (var uow = run.Open())
        {
            var (store, contact) = Shop(uow);
            // The "Shop" order WEB3 has the same action but is missing from the expected file.
            // This shows that only orders named ClickAndCollect are exported.
            foreach (var (name, code, state) in new[] { ("ClickAndCollect", "WEB1", OrderSaleState.SentFromMainStore), ("ClickAndCollect", "WEB2", OrderSaleState.Cancelled), ("Shop", "WEB3", OrderSaleState.Cancelled) })
                new OrderActions(uow) { ActionType = "SPE", OrderId = new Orders(uow) { Name = name, ExternalCode = code, SaleState = state, CreateStoreId = store, CreateContactId = contact } };
            uow.CommitChanges();
            customer = contact.ContactId;
        }

        run.Run("CLICKANDCOLLECTIOMANAGER", "EXPORT-CCORDERS");
        // The second run must write nothing, because Assert.Single below expects exactly one file.
        run.Run("CLICKANDCOLLECTIOMANAGER", "EXPORT-CCORDERS");

        var file = Assert.Single(Directory.GetFiles(Folder("ExportOrders")));
        // The name is matched by its shape only, because its digits change from run to run.
        Assert.Matches(@"[/\\]ESHOP_DAILY_ORDERSTATUS_\d{8}_\d{4}_\d{5}\.csv$", file);
        // The first field is dropped before comparing, because the test does not fix its value.
        // Sorting makes the order of the lines irrelevant: SentFromMainStore is written as SENT
        // FROM HEADQUARTERS and Cancelled as CANCELLED.
        Assert.Equal([$"{customer};WEB1;SENT FROM HEADQUARTERS", $"{customer};WEB2;CANCELLED"], File.ReadAllLines(file).Select(l => l.Split(';', 2)[1]).Order());
    }
}
