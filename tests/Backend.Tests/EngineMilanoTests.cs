using DevExpress.Xpo;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using SydaBex.Models;
using SydaBex.Services;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>Partner ENG against the Virgo stand-in: the exports send what the records hold, the imports bring back what it holds.</summary>
[Collection("Console")]
public class EngineMilanoTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own temporary folder and
    /// data file.
    /// </summary>
    readonly ConsoleRun run = new();
    /// <summary>The order's number and the codes of this test's records: the stand-in is shared by every test.</summary>
    readonly int number = Random.Shared.Next(100000, 999999);
    /// <summary>
    /// For example, if number is 123456, Code("P") gives P123456, and that code is the product's
    /// code and its id.
    /// </summary>
    string Code(string prefix) => prefix + number;

    /// <summary>Shop S{n}, product P{n} with one style and barcode, a contact with an order of 3 P{n} (see Order), a picking
    /// list of 4 for the shop, supplier F{n} with a purchase order of 12, and a purchase order of 5 from
    /// company X{n}, which is no supplier, so the service doesn't know it. Store 1 is the warehouse.</summary>
    async Task<Guid> Records()
    {
        using var uow = run.Open();
        // Key 1 rows (store, VAT, subfamily, colour, size, company type) come from the seed file
        // that ConsoleRun copies.
        var warehouse = uow.GetObjectByKey<Stores>(1);
        warehouse.IsWarehouse = true;
        var shop = new Stores(uow) { Code = Code("S"), Name = "Shop", CompanyId = warehouse.CompanyId, CountryId = warehouse.CountryId };
        var product = new Products(uow) { ProductId = Code("P"), Code = Code("P"), Name = "Shirt", VatId = uow.GetObjectByKey<Vats>(1), ProductSubfamilyId = uow.GetObjectByKey<ProductSubfamilies>(1) };
        var style = new Styles(uow) { Code = Code("P") + "-M", ProductId = product, ColorId = uow.GetObjectByKey<Colors>(1), SizeId = uow.GetObjectByKey<Sizes>(1) };
        // The barcode is "80" followed by the six-digit number. It is marked default, and it is
        // the style's only barcode.
        new StyleBarcodes(uow) { Barcode = "80" + number, StyleId = style, IsEnabled = true, IsDefault = true };
        new Contacts(uow) { ExternalCode = Code("K"), Email = Code("k") + "@example.com", FirstName = "Ada", LastName = "Rossi", CountryId = warehouse.CountryId };
        new PosPaymentTypes(uow) { Code = "CC", Name = "Card" };
        var picking = new ProductContainers(uow) { ProductContainerName = Code("PL"), CreateTime = DateTime.Now, StoreId = warehouse, DeliveryStoreId = shop, ProductContainerTypeId = new ProductContainerTypes(uow) { Code = "PIL" } };
        new ProductContainerDetails(uow) { ProductContainerId = picking, StyleId = style, Quantity = 4, RowId = 1 };
        var supplier = new Companies(uow) { Code = Code("F"), Name = "Supplier", Type = uow.GetObjectByKey<CompanyTypes>(1) };
        // Both purchase orders use their quantity, 12 or 5, as PurchaseOrderId. Only the first
        // company has a company type set.
        foreach (var (company, quantity) in new[] { (supplier, 12), (new Companies(uow) { Code = Code("X"), Name = "Not a supplier" }, 5) })
        {
            var order = new PurchaseOrders(uow) { PurchaseOrderId = quantity, SupplierId = company, StoreId = warehouse, DeliveryStartDate = DateTime.Today };
            new PurchaseOrderProducts(uow) { PurchaseOrderGuid = order, PurchaseOrderProductId = 1, ProductId = product, Quantity = quantity };
        }
        uow.CommitChanges();
        return await Order(number);
    }

    /// <summary>The contact's order of 3 P{n} at 10, 3 off the row, delivered at another address.</summary>
    async Task<Guid> Order(int orderNumber, bool atAnotherAddress = true)
    {
        using var uow = run.Open();
        // Three units at 10 make 30 gross. After 3 off the row the net is 27, which is also the
        // one card payment.
        var created = await new OrderService(uow).CreateUpdateAsync(new OrderDto
        {
            OrderNumber = orderNumber, CreateStoreCode = "001", InvoiceContactEmail = Code("k") + "@example.com", CreateTime = DateTime.Now,
            GrossValueVatIncluded = 30m, NetValueVatIncluded = 27m,
            DeliveryAddressDto = !atAnotherAddress ? null : new DeliveryAddressDTO { ExternalId = Code("A"), Name = "Ada at work", StreetName = "Via Roma", StreetNumber = "1", PostalCode = "20100", City = "Milano", RegionCode = "MI", CountryCode = "IT", Phone = "02", ContactEmail = "ada@example.com" },
            OrderDetailsDto = new() { new OrderDetailDTO { RowNumber = 1, StyleCode = Code("P") + "-M", Quantity = 3m, GrossUnitValueVatIncluded = 10m, RowDiscountValue = 3m, NetRowValueVatIncluded = 27m, VatCode = "22", VatRate = 22m } },
            OrderPaymentsDto = new() { new PaymentDTO { PaymentTypeCode = "CC", Amount = 27m } },
        });
        return created.OrderId;
    }

    /// <summary>A call to the stand-in as the connector makes it: logged in, the token in the cookie.</summary>
    static async Task<JsonNode> Virgo(string call, object body)
    {
        // Each call logs in with a form post. The returned token is sent as the access_token
        // cookie before the JSON request is posted.
        using var client = new HttpClient();
        var login = await client.PostAsync(StandIn.Url + "/virgo/token", new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = "test", ["password"] = "test", ["dbname"] = "test" }));
        client.DefaultRequestHeaders.Add("Cookie", "access_token=" + (await login.Content.ReadFromJsonAsync<JsonNode>())["token"]);
        return await (await client.PostAsJsonAsync(StandIn.Url + "/virgo/" + call, body)).Content.ReadFromJsonAsync<JsonNode>();
    }

    static async Task<List<JsonNode>> Documents(int type, string customer) =>
        (await Virgo("exportdati/documenti", new { FlTipoDocumento = type, DataDa = DateTime.Today, DataA = DateTime.Today, IdCliente = customer })).AsArray().ToList();

    [Fact]
    public async Task ExportSendsProductsStoresOrdersSuppliersPickingListsAndPurchaseOrders()
    {
        StandIn.Start();
        var orderId = await Records();

        var output = run.Run("ENG", "EXPORT");

        Assert.Contains($"Could not send purchase orders. Error message: Fornitore inesistente: {Code("X")}.", output);
        // Customers are named "C" plus the contact's external code and shops "S" plus the store
        // code. KeyDocT carries the order's Guid and KeyDocR the row number.
        var order = Assert.Single(await Documents(2, "C" + Code("K")));
        Assert.Equal((number, orderId.ToString()), ((int)order["Numero"], (string)order["KeyDocT"]));
        Assert.Equal((Code("P"), 3m, "1"), ((string)order["Righe"][0]["IdProdotto"], (decimal)order["Righe"][0]["Quantita"], (string)order["Righe"][0]["KeyDocR"]));
        var picking = Assert.Single(await Documents(2, "S" + Code("S")));
        Assert.Equal((Code("PL"), 4m), ((string)picking["RifOrdine"], (decimal)picking["Righe"][0]["Quantita"]));
        // The Single is filtered by supplier F{n}, since other tests' purchase orders are also
        // dated today.
        var purchase = Assert.Single(await Documents(12, null), d => (string)d["IdFornitore"] == Code("F"));
        Assert.Equal((Code("P"), 12m), ((string)purchase["Righe"][0]["IdProdotto"], (decimal)purchase["Righe"][0]["Quantita"]));

        // An order made later under the picking list's number: the service numbers each cause apart.
        var later = await Order((int)picking["Numero"]);
        // The number is pushed beyond the six-digit range so it cannot clash. With no delivery
        // address, the document's IdDestinazione is expected to be 0.
        var atHome = await Order(number + 1000000, atAnotherAddress: false);
        run.Run("ENG", "EXPORT-ORDERS");
        Assert.Contains(await Documents(2, "C" + Code("K")), d => (string)d["KeyDocT"] == later.ToString());
        Assert.Contains(await Documents(2, "C" + Code("K")), d => (string)d["KeyDocT"] == atHome.ToString() && (int)d["IdDestinazione"] == 0);
    }

    [Fact]
    public async Task ImportBooksTheStockAndTurnsDeliveryNotesIntoFulfilmentsAndDeliveryDocuments()
    {
        StandIn.Start();
        var orderId = await Records();
        run.Run("ENG", "EXPORT");
        // The warehouse's count and delivery notes: the order shipped whole, 4 to the shop.
        await Virgo("esistenze", new[] { new { IdProdotto = Code("P"), Esistenza = 10, ImpCli = 3 } });
        await Virgo("importdati/importdocumento", new
        {
            FlTipoDocumento = 0, Numero = number, DataDocumento = DateTime.Now, IdCliente = "C" + Code("K"),
            Righe = new[] { new { TipoRigo = 1, IdProdotto = Code("P"), Quantita = 3, KeyDocT = orderId.ToString(), KeyDocR = "1" } }
        });
        // A note to the shop with no KeyDocT and NumeroColli 2 is expected to become a delivery
        // document with PackageCount 2.
        await Virgo("importdati/importdocumento", new
        {
            FlTipoDocumento = 0, Numero = number + 1, DataDocumento = DateTime.Now, IdCliente = "S" + Code("S"), NumeroColli = 2,
            Righe = new[] { new { TipoRigo = 1, IdProdotto = Code("P"), Quantita = 4 } }
        });

        using (var uow = run.Open())
        {
            // A product the service does not hold: it has no stock to book.
            var product = new Products(uow) { ProductId = Code("U"), Code = Code("U"), Name = "Unknown", VatId = uow.GetObjectByKey<Vats>(1), ProductSubfamilyId = uow.GetObjectByKey<ProductSubfamilies>(1) };
            new Styles(uow) { Code = Code("U") + "-M", ProductId = product, ColorId = uow.GetObjectByKey<Colors>(1), SizeId = uow.GetObjectByKey<Sizes>(1) };
            uow.CommitChanges();
        }

        run.Run("ENG", "IMPORT");

        using (var uow = run.Open())
        {
            // The movement of cause 15 is expected to hold 7, which is Esistenza 10 less ImpCli 3.
            Assert.Equal(7m, uow.Query<Movements>().Single(m => m.CauseId.CauseId == 15).Quantity);
            var fulfilment = uow.Query<Receipts>().Single(r => r.OrderId == orderId);
            Assert.Equal(27m, fulfilment.TotalAmount);
            var delivery = uow.Query<DeliveryDocuments>().Single(d => d.DestinationStoreId.Code == Code("S"));
            // The shop note becomes a delivery document numbered number + 1, with 2 packages and
            // one line of 4.
            Assert.Equal(((number + 1).ToString(), 2, 4m), (delivery.DocumentNumber, delivery.PackageCount, delivery.DeliveryDocumentDetailsCollection.Single().Quantity));
        }

        // An order shipped in two notes: a fulfilment for each, the rest reserved until the second, however often the notes of the day are read.
        var split = await Order(number + 3);
        run.Run("ENG", "EXPORT-ORDERS");
        // Notes of 1 and then 2 for the 3 ordered units. After the first, the cause 111 movement
        // is expected to hold 2, and after the second, none. IMPORT-ORDERS runs twice each time to
        // show a reread note changes nothing.
        foreach (var (offset, quantity, reserved) in new[] { (3, 1, new[] { 2m }), (4, 2, new decimal[0]) })
        {
            await Virgo("importdati/importdocumento", new { FlTipoDocumento = 0, Numero = number + offset, DataDocumento = DateTime.Now, IdCliente = "C" + Code("K"),
                Righe = new[] { new { TipoRigo = 1, IdProdotto = Code("P"), Quantita = quantity, KeyDocT = split.ToString(), KeyDocR = "1" } } });
            run.Run("ENG", "IMPORT-ORDERS");
            run.Run("ENG", "IMPORT-ORDERS");
            using var uow = run.Open();
            Assert.Equal(reserved, uow.Query<Movements>().Where(m => m.CauseId.CauseId == 111).Select(m => m.Quantity).ToArray());
        }
        using (var uow = run.Open())
            Assert.Equal(new[] { 9m, 18m }, uow.Query<Receipts>().Where(r => r.OrderId == split).Select(r => r.TotalAmount).OrderBy(a => a).ToArray());

        // A note for the second row of an order of two: that row's reservation is released, the first row's stays.
        OrderDetailDTO Row(short row, decimal quantity) => new() { RowNumber = row, StyleCode = Code("P") + "-M", Quantity = quantity, GrossUnitValueVatIncluded = 10m, NetRowValueVatIncluded = 10m * quantity, VatCode = "22", VatRate = 22m };
        Guid twoRows;
        using (var uow = run.Open())
            twoRows = (await new OrderService(uow).CreateUpdateAsync(new OrderDto { OrderNumber = number + 5, CreateStoreCode = "001", InvoiceContactEmail = Code("k") + "@example.com", CreateTime = DateTime.Now,
                GrossValueVatIncluded = 40m, NetValueVatIncluded = 40m, OrderDetailsDto = new() { Row(1, 3m), Row(2, 1m) },
                DeliveryAddressDto = new DeliveryAddressDTO { Name = "Ada", StreetName = "Via Roma", StreetNumber = "1", PostalCode = "20100", City = "Milano", RegionCode = "MI", CountryCode = "IT", Phone = "02", ContactEmail = "ada@example.com" }, OrderPaymentsDto = new() { new PaymentDTO { PaymentTypeCode = "CC", Amount = 40m } } })).OrderId;
        run.Run("ENG", "EXPORT-ORDERS");
        await Virgo("importdati/importdocumento", new { FlTipoDocumento = 0, Numero = number + 5, DataDocumento = DateTime.Now, IdCliente = "C" + Code("K"),
            Righe = new[] { new { TipoRigo = 1, IdProdotto = Code("P"), Quantita = 1, KeyDocT = twoRows.ToString(), KeyDocR = "2" } } });
        // The note names only KeyDocR "2", the one unit of row 2. The reservation left is row 1's
        // 3.
        run.Run("ENG", "IMPORT-ORDERS");
        using (var uow = run.Open())
            Assert.Equal(new[] { 3m }, uow.Query<Movements>().Where(m => m.CauseId.CauseId == 111).Select(m => m.Quantity).ToArray());

        // A second run reads the notes of the day again: the one imported is skipped, a new one is imported.
        await Virgo("importdati/importdocumento", new { FlTipoDocumento = 0, Numero = number + 2, DataDocumento = DateTime.Now, IdCliente = "S" + Code("S"), Righe = new[] { new { TipoRigo = 1, IdProdotto = Code("P"), Quantita = 1 } } });
        run.Run("ENG", "IMPORT-ENTRANCEGOODS");
        using var after = run.Open();
        // The first shop note (number + 1) is not imported twice, and the new one (number + 2) is
        // added.
        Assert.Equal(new[] { (number + 1).ToString(), (number + 2).ToString() }, after.Query<DeliveryDocuments>().Where(d => d.DestinationStoreId.Code == Code("S")).Select(d => d.DocumentNumber).OrderBy(n => n).ToArray());
    }

    /// <summary>
    /// The fulfilment and the refund are added to the order read back from OrderService. It is then
    /// read and saved again in a new unit of work.
    /// </summary>
    [Fact]
    public async Task AnOrderReadBackWithItsRefundAndSavedAgainKeepsTheRefundOffTheReservation()
    {
        var orderId = await Records();
        var row = new OrderDetailDTO { RowNumber = 1, StyleCode = Code("P") + "-M", Quantity = 1m, GrossUnitValueVatIncluded = 10m, NetRowValueVatIncluded = 10m, VatCode = "22", VatRate = 22m };
        using (var uow = run.Open())
        {
            var service = new OrderService(uow);
            var order = await service.GetAsync(orderId);
            order.FulfillmentsDto.Add(new FulfillmentDto { FulfillmentId = "F1", CreateTime = DateTime.Now, FulfillementOrderDetails = new() { row } });
            order.RefundsDto.Add(new RefundsDTO { RefundId = "R1", CreateTime = DateTime.Now, RefundOrderDetails = new() { row } });
            await service.CreateUpdateAsync(order);
        }
        using var again = run.Open();
        // Read back and saved again as IMPORT-ORDERS does: the refund now has its movement's negative quantity.
        await new OrderService(again).CreateUpdateAsync(await new OrderService(again).GetAsync(orderId));
        // After the second save, one cause 111 movement of 1 and a single refund receipt are
        // expected.
        Assert.Equal(1m, again.Query<Movements>().Single(m => m.CauseId.CauseId == 111).Quantity);
        Assert.Single(again.Query<Receipts>().Where(r => r.OrderId == orderId && r.TransactionSign == -1));
    }
}
