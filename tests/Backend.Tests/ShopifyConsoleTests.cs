/*
 * Runs each SHPAP operation through the console against a shop that the Shop helper creates under
 * a random name per test, and checks both the console database and the shop's REST resources.
 * Tests seed the database through Product, Style and Contact and record shop ids with Map, which
 * writes the ExportData rows the operations look up. Leaving a style unmapped is how the import
 * test makes a run stop part way. Several tests wait one second after changing the shop, since its
 * times are kept to the second, and two fill a first page of the shop's search so the operation
 * has to read further pages.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>The SHPAP operations through Program.Main, each against a shop of its own in the stand-in.</summary>
[Collection("Console")]
public class ShopifyConsoleTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so every test gets its own console run and its own
    /// shop name.
    /// </summary>
    readonly ConsoleRun run = new();
    readonly Shop shop = new(Guid.NewGuid().ToString("N"));

    /// <summary>
    /// StandIn.Start is called before any operation runs, and the run's store link is pointed at
    /// this test's shop.
    /// </summary>
    public ShopifyConsoleTests()
    {
        StandIn.Start();
        run.SetParameter("IposConnectorShopifyStoreLink", shop.Link);
    }

    /// <summary>
    /// Returns the run's output text, which several tests search for error messages.
    /// </summary>
    string Run(string operation) => run.Run("SHPAP", operation);

    /// <summary>A web product at that B2C price, of the seed's family, colour and sizes.</summary>
    static Products Product(UnitOfWork uow, string code, decimal price = 40m, bool web = true)
    {
        // ProductId and Code are both set to the code, so the ExportData keys checked later are
        // P1, E1 and so on. The price goes on the price list with key 1.
        var product = new Products(uow) { ProductId = code, Code = code, Name = "Article " + code, IsEcommerceEnabled = web };
        new PriceListsDetails(uow) { PriceListId = uow.GetObjectByKey<PriceLists>(1), ProductId = product, Price = price };
        return product;
    }

    static Styles Style(UnitOfWork uow, Products product, string barcode, string size = "-")
    {
        var style = new Styles(uow) { Code = barcode, ProductId = product, ColorId = uow.GetObjectByKey<Colors>(1), SizeId = size == "-" ? uow.GetObjectByKey<Sizes>(1) : new Sizes(uow) { Code = size } };
        new StyleBarcodes(uow) { Barcode = barcode, StyleId = style, IsEnabled = true };
        return style;
    }

    /// <summary>A contact of store 001 with a card, as the imports leave it.</summary>
    static Contacts Contact(UnitOfWork uow, string firstName, string externalCode, string card)
    {
        var contact = new Contacts(uow) { FirstName = firstName, LastName = "Rossi", Email = firstName.ToLower() + "@example.com", ExternalCode = externalCode, CreateStoreId = uow.GetObjectByKey<Stores>(1), CountryId = uow.GetObjectByKey<Countries>(1) };
        new FidelityCards(uow) { ContactId = contact, CardBarcode = card, FidelityCardTypeId = uow.GetObjectByKey<FidelityCardTypes>(1), IsEnabled = true };
        return contact;
    }

    static void Map(UnitOfWork uow, string entity, object internalKey, JsonNode externalKey) =>
        new ExportData(uow) { ExportType = "SHPAP-" + entity, InternalKey = internalKey.ToString(), ExportKey = externalKey.ToString() };

    [Fact]
    public void TestConnectionReadsTheSettingsAndRefusesAStoreThatDoesNotExist()
    {
        // The first check passes with the run's own settings. Only after the store ID is set to 99
        // does the output carry the configuration message.
        Assert.DoesNotContain("Check Shopify configuration", Run("TEST-CONNECTION"));
        run.SetParameter("IposConnectorShopifyStoreID", "99");
        Assert.Contains("Check Shopify configuration", Run("TEST-CONNECTION"));
    }

    [Fact]
    public async Task ImportCustomersSavesTheNamedShopCustomersAndWritesTheirCardsBack()
    {
        // Fifty nameless customers fill the first page, so Carla, Dario and Ugo are found only if
        // the import reads past it.
        for (var i = 0; i < 50; i++) // a full first page of the shop's search before the named customers
            await shop.Send(HttpMethod.Post, "customers.json", new { customer = new { first_name = "Nameless", email = $"nameless{i}@example.com" } });
        var carla = await shop.Customer("Carla", "carla@example.com");
        await shop.Send(HttpMethod.Post, $"customers/{carla["id"]}/metafields.json", new { metafield = new { @namespace = "custom", key = "fidelity_card", value = "0499999999999", type = "single_line_text_field" } });
        var dario = await shop.Customer("Dario", "dario@example.com");
        foreach (var (key, value) in new[] { ("store_code", "002"), ("birthday", "05/03/1990"), ("auth_updated_at_time", "03/05/2024 14:30:00") })
            await shop.Send(HttpMethod.Post, $"customers/{dario["id"]}/metafields.json", new { metafield = new { @namespace = "custom", key, value, type = "single_line_text_field" } });
        var ugo = (await shop.Send(HttpMethod.Post, "customers.json", new { customer = new { first_name = "Ugo", last_name = "Neri", addresses = dario["addresses"] } }))["customer"];
        await shop.Send(HttpMethod.Post, $"customers/{ugo["id"]}/metafields.json", new { metafield = new { @namespace = "custom", key = "fidelity_card", value = "0400000000062", type = "single_line_text_field" } });
        await shop.Send(HttpMethod.Post, "customers.json", new { customer = new { first_name = "Nameless", email = "nameless@example.com" } });
        using (var setup = run.Open())
        {
            Contact(setup, "Gino", "7999999999998", "0400000000062");
            // Store 002 has to exist for Dario's store_code to resolve to it.
            new Stores(setup) { Code = "002", CompanyId = setup.GetObjectByKey<Companies>(1) };
            setup.CommitChanges();
        }

        var culture = CultureInfo.CurrentCulture;
        // The culture is changed only around the run and then restored, so the assertions below
        // run in the original culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a server whose dates are day first
        Run("IMPORT-CUSTOMERS");
        CultureInfo.CurrentCulture = culture;
        using var uow = run.Open();
        // None of the Nameless customers is among the expected emails. The null entry is Ugo, who
        // has no email.
        Assert.Equal(new[] { null, "carla@example.com", "dario@example.com", "gino@example.com" }, uow.Query<Contacts>().Select(c => c.Email).OrderBy(e => e));
        Assert.Equal("002", uow.Query<Contacts>().Single(c => c.FirstName == "Dario").CreateStoreId.Code);
        Assert.NotEqual("0400000000062", uow.Query<Contacts>().Single(c => c.FirstName == "Ugo").FidelityCardsCollection.Single().CardBarcode);
        Assert.Equal(new[] { "002", "05/03/1990", "03/05/2024 14:30:00" }, (await shop.Metafields(dario["id"])).Take(3).Select(m => (string)m["value"]));
        var card = uow.Query<Contacts>().Single(c => c.FirstName == "Carla").FidelityCardsCollection.Single().CardBarcode;
        Assert.NotEqual("0499999999999", card);
        Assert.Contains(await shop.Metafields(carla["id"]), m => (string)m["key"] == "fidelity_card" && (string)m["value"] == card);
        Assert.True(uow.Query<IntegrationTimestamps>().Any(t => t.Partner == "SHPAP" && t.EntityName == "CustomersIn"));
    }

    [Fact]
    public async Task ImportCustomersRunsDrawTheVirtualCardsFromOneCounterInTheDatabase()
    {
        // Two separate runs, each meeting one new customer. Two distinct barcodes and a counter of
        // 2 show that both runs draw from the one database counter.
        foreach (var name in new[] { "Olga", "Piero" })
        {
            await shop.Customer(name, name.ToLower() + "@example.com");
            Run("IMPORT-CUSTOMERS");
            await Task.Delay(1000); // the shop's times are to the second: the next customer comes after this run's start
        }
        using var uow = run.Open();
        Assert.Equal(2, uow.Query<FidelityCards>().Select(c => c.CardBarcode).Distinct().Count());
        Assert.Equal(2, uow.Query<Progressives>().Single(p => p.KeyTable == "FidelityCards").Counter);
    }

    [Fact]
    public async Task ImportAllSavesTheCustomersThenTheOrdersOfMappedVariants()
    {
        // The variants come back in the order of the barcodes given. Variant 0 is mapped to style
        // A1 and variant 1 is left unmapped for now.
        var variants = (await shop.Product("Shirt", "8000000000101", "8000000000102"))["variants"];
        using (var uow = run.Open())
        {
            var style = Style(uow, Product(uow, "A1"), "8000000000101");
            uow.CommitChanges();
            Map(uow, "Styles", style.StyleId, variants[0]["id"]);
            uow.CommitChanges();
        }
        JsonNode elio = await shop.Customer("Elio", "elio@example.com"), nina = await shop.Customer("Nina", "nina@example.com");
        // Elio orders 2 of the mapped variant, Nina 1, and Elio's third order is for the unmapped
        // variant.
        long first = await shop.Order(elio, variants[0], 2), second = await shop.Order(nina, variants[0], 1), third = await shop.Order(elio, variants[1], 1);
        await Task.Delay(1000); // the shop's times are to the second: this run starts after the orders

        // The run reports the missing mapping at the third order and keeps the first two, with
        // values 80 and 40 for two and one of a variant.
        Assert.Contains("No mapping found in ExportData for ExportType=SHPAP-Styles", Run("IMPORT-ALL"));
        using var check = run.Open();
        // ToList loads the orders before the tuples are built, so the projection runs on loaded
        // objects.
        var orders = check.Query<Orders>().OrderBy(o => o.OrderNumber).ToList().Select(o => (o.ExternalCode, o.CreateContactId.Email, o.AlternativeAddressId.Email, (decimal)o.NetValueVatIncluded));
        Assert.Equal(new[] { (first.ToString(), "elio@example.com", "elio@example.com", 80m), (second.ToString(), "nina@example.com", "nina@example.com", 40m) }, orders);

        // Once the second variant is mapped, as the gift card, the next run takes the order it stopped at.
        using (var uow = run.Open())
        {
            // The gift-card style, a generator GFT and an existing voucher V-OLD. After the rerun,
            // the third order's row type is GFT and one new voucher exists next to V-OLD.
            var giftCard = Style(uow, Product(uow, "G1"), "8000000000102");
            new Vouchers(uow) { VoucherCode = "V-OLD", VoucherNumber = 1, VoucherGeneratorId = new VoucherGenerators(uow) { Code = "GFT", Prefix = "05", ValidityDays = 365 } };
            uow.CommitChanges();
            Map(uow, "Styles", giftCard.StyleId, variants[1]["id"]);
            uow.CommitChanges();
            run.SetParameter("IposConnectorShopifyGiftCardStyleID", giftCard.StyleId.ToString());
        }
        // The rerun saves the third order, making three in all, so the orders kept by the first
        // run are not duplicated.
        Run("IMPORT-ALL");
        using var after = run.Open();
        Assert.Equal(3, after.Query<Orders>().Count());
        Assert.Equal("GFT", after.Query<OrderDetails>().Single(d => d.OrderId.ExternalCode == third.ToString()).RowType);
        Assert.Equal(2, after.Query<Vouchers>().Count());

        // Line 1 is 1 of A; line 2, 2 of B less 10.00: 1 of line 2 ships and 1 is refunded, so line 1 stays reserved and each receipt takes 5.00 off.
        var more = (await shop.Product("Trousers", "8000000000103", "8000000000104"))["variants"];
        using (var uow = run.Open())
        {
            var a = Style(uow, Product(uow, "A3"), "8000000000103"); var b = Style(uow, Product(uow, "A4"), "8000000000104");
            new DiscountCauses(uow) { Code = "-4", Name = "Shop discount" };
            uow.CommitChanges();
            Map(uow, "Styles", a.StyleId, more[0]["id"]); Map(uow, "Styles", b.StyleId, more[1]["id"]);
            uow.CommitChanges();
        }
        var line2 = new { variant_id = (long)more[1]["id"], price = "40.00", quantity = 2, tax_lines = new[] { new { rate = 0.22m, price = "12.62" } }, discount_allocations = new[] { new { amount = "10.00" } } };
        int number = (int)(await shop.Send(HttpMethod.Post, "orders.json", new { order = new { customer = new { id = (long)elio["id"] }, shipping_address = elio["default_address"],
            line_items = new object[] { new { variant_id = (long)more[0]["id"], line2.tax_lines }, line2 }, fulfillments = new[] { new { line_items = new[] { new { line2.variant_id, quantity = 1 } } } },
            refunds = new[] { new { refund_line_items = new[] { new { quantity = 1, line_item = line2 } } } } } }))["order"]["order_number"];
        await Task.Delay(1000);
        Run("IMPORT-ALL");
        using var shipped = run.Open();
        Assert.Equal(new[] { ("8000000000103", 1m) }, shipped.Query<Movements>().Where(m => m.CauseId.CauseId == 111 && m.Notes == number.ToString()).ToList().Select(m => (m.StyleId.Code, m.Quantity)));
        // A sale and a return for the same order, each of 35, sorted so the sale comes first.
        Assert.Equal(new[] { (1, 35m), (-1, 35m) }, shipped.Query<Receipts>().Where(r => r.ReceiptFiscalNumber == number).ToList().Select(r => (r.TransactionSign, r.TotalAmount)).OrderByDescending(r => r.TransactionSign));
    }

    [Fact]
    public async Task ExportCustomersWritesTheContactToTheShopCustomerOfItsEmail()
    {
        var fabio = await shop.Customer("Fabio", "fabio@example.com");
        var hugo = await shop.Customer("Hugo", "hugo@example.com");
        using (var uow = run.Open())
        {
            Contact(uow, "Hugo", null, "0400000000055"); // made in the back office: no Shopify id
            // Fabio's external code is his shop id. His street must reach the shop's default
            // address1, with country code IT.
            Contact(uow, "Fabio", fabio["id"].ToString(), "0400000000017").StreetName = "Via Po";
            // Gina's external code matches no customer in this shop.
            Contact(uow, "Gina", "7999999999999", "0400000000024");
            uow.CommitChanges();
        }

        Run("EXPORT-CUSTOMERS");
        var customer = (await shop.Send(HttpMethod.Get, $"customers/{fabio["id"]}.json"))["customer"];
        Assert.Equal(("Via Po", "IT"), ((string)customer["default_address"]["address1"], (string)customer["default_address"]["country_code"]));
        Assert.Contains(await shop.Metafields(fabio["id"]), m => (string)m["key"] == "fidelity_card" && (string)m["value"] == "0400000000017");
        Assert.DoesNotContain(await shop.Metafields(hugo["id"]), m => (string)m["key"] == "fidelity_card");
        using var check = run.Open();
        Assert.True(check.Query<IntegrationTimestamps>().Any(t => t.Partner == "SHPAP" && t.EntityName == "CustomersOut"));
    }

    [Fact]
    public async Task ExportFidelityPointsWritesTheCardPointsOfShopCustomers()
    {
        var ivo = await shop.Customer("Ivo", "ivo@example.com");
        using (var uow = run.Open())
        {
            var contact = Contact(uow, "Ivo", ivo["id"].ToString(), "0400000000031");
            Contact(uow, "Lia", "not-a-shopify-id", "0400000000048");
            uow.CommitChanges();
            new Receipts(uow) { ReceiptId = Guid.NewGuid(), FidelityCardId = contact.ContactId, GainedPoints = 25, TransactionSign = 1 };
            uow.CommitChanges();
        }

        Assert.Contains("is not numeric", Run("EXPORT-FIDELITYPOINTS"));
        Assert.Equal(25, (int)(await shop.Metafields(ivo["id"])).Single(m => (string)m["key"] == "loyalty_points")["value"]);
    }

    [Fact]
    public async Task MapStylesMapsEachShopVariantToTheStyleOfItsBarcode()
    {
        // The first variant has no barcode and the third matches no style, so only the middle two
        // get mappings, S then M in the shop's order.
        var variants = (await shop.Product("Shirt", null, "8000000000201", "8000000000202", "8000000000299"))["variants"]; // the first without a barcode
        using (var uow = run.Open())
        {
            var product = Product(uow, "M1");
            Style(uow, product, "8000000000201", "S");
            Style(uow, product, "8000000000202", "M");
            uow.CommitChanges();
        }

        Run("MAP-STYLES");
        using var check = run.Open();
        var maps = check.Query<ExportData>().Where(e => e.ExportType == "SHPAP-Styles").ToList();
        // Each InternalKey is a style's int key, parsed to find the size it was mapped to.
        Assert.Equal(new[] { "S", "M" }, maps.Select(m => check.GetObjectByKey<Styles>(int.Parse(m.InternalKey)).SizeId.Code));
        Assert.Equal(variants.AsArray().Skip(1).Take(2).Select(v => v["id"].ToString()), maps.Select(m => m.ExportKey));
    }

    [Fact]
    public async Task MapProductsMapsEachShopProductToTheProductOfItsFirstBarcode()
    {
        var shirt = await shop.Product("Shirt", "8000000000301");
        var scarf = await shop.Product("Scarf", "8000000000302");
        using (var uow = run.Open())
        {
            Style(uow, Product(uow, "P1"), "8000000000301");
            Style(uow, Product(uow, "P2"), "8000000000302");
            uow.CommitChanges();
        }

        Run("MAP-PRODUCTS");
        using var check = run.Open();
        var maps = check.Query<ExportData>().Where(e => e.ExportType == "SHPAP-Products").ToDictionary(e => e.InternalKey, e => e.ExportKey);
        // Keys are the products' codes, because Product sets ProductId to the code.
        Assert.Equal((shirt["id"].ToString(), scarf["id"].ToString()), (maps["P1"], maps["P2"]));
    }

    [Fact]
    public async Task ExportStockSetsTheShopLevelOfEachMappedStyleToItsStock()
    {
        var variant = (await shop.Product("Shirt", "8000000000401"))["variants"][0];
        using (var uow = run.Open())
        {
            var product = Product(uow, "K1");
            // Each style gets 7 pieces in store 1 this year, with cause key 15. Only the middle
            // one is mapped to a real variant.
            Styles gone = Style(uow, product, "8000000000403", "L"), style = Style(uow, product, "8000000000401", "S"), unmapped = Style(uow, product, "8000000000402", "M");
            foreach (var s in new[] { gone, style, unmapped })
                new Movements(uow) { StoreId = uow.GetObjectByKey<Stores>(1), Year = (short)DateTime.Now.Year, StyleId = s, CauseId = uow.GetObjectByKey<Causes>(15), Quantity = 7 };
            uow.CommitChanges();
            // Mapped to a variant id the shop lacks. The run must still set the level of the
            // mapped style, checked below.
            Map(uow, "Styles", gone.StyleId, 999999999); // a variant the shop no longer has
            Map(uow, "Styles", style.StyleId, variant["id"]);
            uow.CommitChanges();
        }

        Run("EXPORT-STOCK");
        var levels = await shop.Send(HttpMethod.Get, $"inventory_levels.json?inventory_item_ids={variant["inventory_item_id"]}");
        // The one level read is the mapped style's, expected to equal its 7 pieces.
        Assert.Equal(7, (int)levels["inventory_levels"][0]["available"]);
    }

    [Fact]
    public async Task ExportProductsCreatesAShopProductWithAVariantPerStyleAndMapsThem()
    {
        using (var uow = run.Open())
        {
            var product = Product(uow, "E1", 59.9m);
            Style(uow, product, "8000000000501", "S");
            Style(uow, product, "8000000000502", "M");
            // E2 is not enabled for the web, so Assert.Single below expects only E1's product in
            // the shop.
            Style(uow, Product(uow, "E2", web: false), "8000000000503");
            uow.CommitChanges();
        }

        Run("EXPORT-PRODUCTS");
        var products = (await shop.Send(HttpMethod.Get, "products.json"))["products"].AsArray();
        var variants = Assert.Single(products)["variants"].AsArray();
        // Each style becomes a variant with its barcode, the B2C price 59.9 written as 59.90, and
        // its size in option2.
        Assert.Equal(new[] { ("8000000000501", "59.90", "S"), ("8000000000502", "59.90", "M") }, variants.Select(v => ((string)v["barcode"], (string)v["price"], (string)v["option2"])));
        using var check = run.Open();
        Assert.Equal(products[0]["id"].ToString(), check.Query<ExportData>().Single(e => e.ExportType == "SHPAP-Products" && e.InternalKey == "E1").ExportKey);
        // The style mappings must follow the shop's variant order.
        Assert.Equal(variants.Select(v => v["id"].ToString()), check.Query<ExportData>().Where(e => e.ExportType == "SHPAP-Styles").Select(e => e.ExportKey));
    }

    [Fact]
    public async Task SyncVouchersTurnsEachGiftCardSpendingIntoOneVoucherMovement()
    {
        using (var uow = run.Open())
        {
            // Fifty-one vouchers GIFT000001 to GIFT000051, each worth 50, in store 1.
            for (var i = 1; i <= 51; i++)
                new Vouchers(uow) { VoucherCode = $"GIFT{i:D6}", StoreId = uow.GetObjectByKey<Stores>(1), DiscountValue = 50 };
            uow.CommitChanges();
        }
        // GIFT000002 to GIFT000051 fill the first page, and GIFT000001, the card spent, is created
        // last.
        for (var i = 2; i <= 51; i++) // a full first page of the shop's search before the card spent
            await shop.Send(HttpMethod.Post, "gift_cards.json", new { gift_card = new { code = $"GIFT{i:D6}", initial_value = "50.00" } });
        var card = (await shop.Send(HttpMethod.Post, "gift_cards.json", new { gift_card = new { code = "GIFT000001", initial_value = "50.00" } }))["gift_card"]["id"];
        // Two spendings of 10 and 5 with a top-up of 5 between them. Only the two spendings become
        // movements, -10 and -5.
        foreach (var amount in new[] { -10m, 5m, -5m })
            await shop.Send(HttpMethod.Post, $"gift_cards/{card}/adjustments.json", new { adjustment = new { amount } });
        // A card whose code has no voucher, so the first run reports it.
        await shop.Send(HttpMethod.Post, "gift_cards.json", new { gift_card = new { code = "UNKNOWN001", initial_value = "20.00" } });

        Assert.Contains("The voucher UNKNOWN001 does not exist in IPOS", Run("SYNC-VOUCHERS"));
        // A second run must add nothing, as exactly two movements are expected after both runs.
        Run("SYNC-VOUCHERS");
        using var check = run.Open();
        Assert.Equal(new[] { -10m, -5m }, check.Query<VoucherMovements>().Where(m => m.VoucherCode == "GIFT000001").Select(m => m.Value).OrderBy(v => v));
    }
}
