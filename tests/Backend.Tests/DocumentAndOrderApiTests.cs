/*
 * Tests of the Web API endpoints, run through the shared ApiFactory: each test first calls
 * Reference to make sure the common rows exist, then adds the rows it needs through api.Open's
 * UnitOfWork, calls the endpoints over HTTP, and checks both the JSON returned and the rows
 * stored. The database lives in one class fixture for every test here, so rows persist from test
 * to test and the tests may run in any order. Reference therefore returns early when its rows
 * exist, and a test looks up a shared row before creating it. Refused checks each rejected request
 * for a 400 status and a message.
 */
using DevExpress.Xpo;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using SydaBex.Services;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// This class is in the Api collection. ConsoleCollection turns off parallel runs for the Console
/// tests, so those never run while these are running.
/// </summary>
[Collection("Api")]
public class DocumentAndOrderApiTests : IClassFixture<ApiFactory>
{
    /// <summary>
    /// This is the one barcode of the single style that Reference creates. Every document line,
    /// order row and stock call here names it, so it resolves to P1-BLK-M and product P1.
    /// </summary>
    const string Barcode = "8000000000017";
    /// <summary>
    /// There is one instance per test class, so every test shares its database. Each test asserts
    /// only on rows it tells apart by store, code or id.
    /// </summary>
    readonly ApiFactory api;
    public DocumentAndOrderApiTests(ApiFactory api) { this.api = api; }

    /// <summary>Warehouse WH and shop S1 of one Italian company, VAT 22 and one product with one style and barcode.</summary>
    void Reference()
    {
        using var uow = api.Open();
        // Reference checks for warehouse WH as a marker. Once one test has seeded the rows, later
        // calls add no duplicate country, store or product.
        if (uow.Query<Stores>().Any(s => s.Code == "WH")) return;
        var italy = new Countries(uow) { Code = "IT", CodeISO2 = "IT", Name = "Italy" };
        var company = new Companies(uow) { Code = "C1", Name = "Retail", CountryId = italy };
        new Stores(uow) { Code = "WH", Name = "Warehouse", IsWarehouse = true, CompanyId = company };
        new Stores(uow) { Code = "S1", Name = "Shop", CompanyId = company };
        var vat = new Vats(uow) { Code = "22", Name = "VAT 22" };
        new CountryVats(uow) { Code = "22", Rate = 22, VatId = vat, CountryId = italy };
        var product = new Products(uow) { ProductId = "0001", Code = "P1", Name = "Shirt", VatId = vat };
        // The style code P1-BLK-M is what the StyleCode order rows and the api/Stocks/P1-BLK-M/S1
        // lookup use, in place of the barcode.
        var style = new Styles(uow) { Code = "P1-BLK-M", ProductId = product, ColorId = new Colors(uow) { Code = "BLK" }, SizeId = new Sizes(uow) { Code = "M" } };
        new StyleBarcodes(uow) { Barcode = Barcode, StyleId = style, IsEnabled = true };
        uow.CommitChanges();
    }

    /// <summary>
    /// The helper awaits the request and requires HTTP 400. It then checks that the body contains
    /// the message as a substring, so the message can be just part of the server's error text.
    /// </summary>
    async Task Refused(Task<HttpResponseMessage> request, string message)
    {
        var response = await request;
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains(message, await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// Each call makes a new client from the factory. The helper is used for GETs that are expected
    /// to fail, where Refused needs the raw response and not a parsed body.
    /// </summary>
    Task<HttpResponseMessage> Get(string url) => api.CreateClient().GetAsync(url);

    /// <summary>
    /// This reads a JSON string node as a Guid. Guid.Parse throws when the node holds no valid
    /// Guid, so a bad id fails the test at this point.
    /// </summary>
    static Guid Id(JsonNode node) => Guid.Parse((string)node);

    /// <summary>
    /// Posts a delivery document, then reads it back, checks what is stored and filters the list.
    /// It also checks refusals, certification, deleting and sending again.
    /// </summary>
    [Fact]
    public async Task DeliveryDocumentsAreImportedCertifiedReadAndListed()
    {
        Reference();
        var document = new
        {
            DocumentNumber = "D-100", DocumentDate = new DateTime(2026, 3, 2), SourceStoreCode = "WH", DestinationStoreCode = "S1",
            DeliveryDocumentDetails = new[] { new { Barcode, Quantity = 4m, NetUnitValueVatExcluded = 100m, GrossUnitValueVatExcluded = 100m } }
        };
        // The endpoint takes an array of documents and returns an array. The test reads the id of
        // the first and only element.
        var created = await api.Post("api/DeliveryDocuments", new[] { document });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        var id = Id((await created.Content.ReadFromJsonAsync<JsonArray>())[0]["deliveryDocumentId"]);

        var one = await api.Get<JsonNode>($"api/DeliveryDocuments/{id}");
        Assert.Equal("D-100", (string)one["documentNumber"]);
        Assert.Equal(new DateTime(2026, 3, 2), (DateTime)one["documentDate"]);
        var line = Assert.Single(one["deliveryDocumentDetails"].AsArray());
        Assert.Equal(Barcode, (string)line["barcode"]);
        // No RowNumber is sent, and the stored line comes back numbered 1.
        Assert.Equal(1, (int)line["rowNumber"]);
        Assert.Equal(100m, (decimal)line["netUnitValueVatExcluded"]);
        using (var uow = api.Open())
        {
            var stored = uow.GetObjectByKey<DeliveryDocuments>(id);
            Assert.NotNull(stored.CertifyTime);
            // DepartDate is not sent, yet it is expected to equal DocumentDate (2 March 2026).
            Assert.Equal(new DateTime(2026, 3, 2), stored.DepartDate);
            // Price is the net 100 plus VAT 22 from Reference's CountryVats: 100 × 1.22 = 122.
            Assert.Equal(122m, stored.DeliveryDocumentDetailsCollection.Single().Price);
        }
        var list = await api.Get<JsonArray>("api/DeliveryDocuments/filter?sourceStoreCode=WH&destinationStoreCode=S1");
        Assert.Equal(id, Id(Assert.Single(list)["deliveryDocumentId"]));

        // The same document again is refused as a duplicate. Sending it with source S1 is refused
        // because S1 is the shop, not the warehouse.
        await Refused(api.Post("api/DeliveryDocuments", new[] { document }), "already exists");
        await Refused(api.Post("api/DeliveryDocuments", new[] { document with { SourceStoreCode = "S1" } }), "is not a Warehouse");
        await Refused(Get("api/DeliveryDocuments/filter?destinationStoreCode=XX"), "Destination Store Code does not exist");
        await Refused(Get($"api/DeliveryDocuments/{Guid.NewGuid()}"), "not found");

        // A document whose certification fails is not kept, so it can be sent again; a deleted one can be sent again once.
        using (var uow = api.Open())
        {
            // The cause's ExternalCode TRF is what Transfer sends as CauseExternalId. It sits in a
            // cause group with code DDT.
            new Causes(uow) { Name = "Transfer", ExternalCode = "TRF", CauseGroupId = new CauseGroups(uow) { Code = "DDT" } };
            uow.CommitChanges();
        }
        object Transfer(decimal quantity) => new { ExternalId = "T-101", DocumentNumber = "D-101", CauseExternalId = "TRF", SourceStoreCode = "WH", DestinationStoreCode = "S1",
            DeliveryDocumentDetails = new[] { new { Barcode, Quantity = quantity, NetUnitValueVatExcluded = 100m, GrossUnitValueVatExcluded = 100m } } };
        // The quantity 3,000,000,000 is above Int32.MaxValue (2,147,483,647). The request is
        // refused with "too large".
        await Refused(api.Post("api/DeliveryDocuments", new[] { Transfer(3_000_000_000m) }), "too large");
        Assert.True((await api.Post("api/DeliveryDocuments", new[] { Transfer(4m) })).IsSuccessStatusCode);
        using (var uow = api.Open())
        {
            var transfer = uow.Query<DeliveryDocuments>().Single(d => d.ExternalCode == "T-101");
            Assert.NotNull(transfer.CertifyTime);
            // Setting DeleteTime on the certified transfer is what lets the next post of T-101 be
            // accepted. After that it is refused again as already existing.
            transfer.DeleteTime = DateTime.Now;
            uow.CommitChanges();
        }
        Assert.True((await api.Post("api/DeliveryDocuments", new[] { Transfer(4m) })).IsSuccessStatusCode);
        await Refused(api.Post("api/DeliveryDocuments", new[] { Transfer(4m) }), "already exists");
    }

    /// <summary>
    /// Creates an entrance-goods document, finds it through the store filter and reads it by id. It
    /// then posts the read JSON back with a changed quantity.
    /// </summary>
    [Fact]
    public async Task EntranceGoodsAreCreatedReadAndListed()
    {
        Reference();
        var created = await api.Post("api/EntranceGoods", new
        {
            DocumentNumber = "EG-1", EntranceNumber = "E1", DocumentDate = new DateTime(2026, 3, 3), StoreCode = "S1",
            EntranceGoodsOrderDetails = new[] { new { RowNumber = 1, Barcode, ArrivedQuantity = 6m } }
        });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());

        var listed = Assert.Single(await api.Get<JsonArray>("api/EntranceGoods/filter?storeCode=S1"));
        var one = await api.Get<JsonNode>($"api/EntranceGoods/{Id(listed["entranceGoodsId"])}");
        Assert.Equal("EG-1", (string)one["documentNumber"]);
        var line = Assert.Single(one["entranceGoodsOrderDetails"].AsArray());
        Assert.Equal(Barcode, (string)line["barcode"]);
        Assert.Equal(6m, (decimal)line["arrivedQuantity"]);

        // The node read from the GET is edited in place and posted back unchanged otherwise. The
        // test expects the same document to be updated, not a second one created, since reading by
        // the same id shows 5.
        line["arrivedQuantity"] = 5m;
        Assert.True((await api.Post("api/EntranceGoods", one)).IsSuccessStatusCode);
        var again = await api.Get<JsonNode>($"api/EntranceGoods/{Id(listed["entranceGoodsId"])}");
        Assert.Equal(5m, (decimal)Assert.Single(again["entranceGoodsOrderDetails"].AsArray())["arrivedQuantity"]);

        // An unknown id is refused with this message, not with a 404.
        await Refused(Get($"api/EntranceGoods/{Guid.NewGuid()}"), "The following entranceGood does not exist");
    }

    /// <summary>
    /// Creates a two-line order, one line by barcode and one by style code, and reads it back and
    /// by store. It checks three refusals, and then a shipped order sent with no payments.
    /// </summary>
    [Fact]
    public async Task OrdersWithTwoLinesAreCreatedReadAndListed()
    {
        Reference();
        int number;
        using (var uow = api.Open())
        {
            new Contacts(uow) { Email = "ada@example.com", FirstName = "Ada", CountryId = uow.Query<Countries>().Single() };
            new PosPaymentTypes(uow) { Code = "CC", Name = "Card" };
            uow.CommitChanges();
            // The number comes from OrderService's counter for "Orders" of the current year. This
            // gives the posted order a number the service accepts.
            number = new OrderService(uow).GetNextProgressiveAndIncrement("Orders", DateTime.Now.Year, 0, 0);
        }
        // The totals agree with each other. Gross is 2 × 50 + 1 × 50 = 150, and net is 90 + 50 =
        // 140 after the discount of 10. The paid argument lets a test break the rule that payments
        // must equal 140.
        object Order(int orderNumber, string store, decimal paid) => new
        {
            OrderNumber = orderNumber, ExternalId = "WEB-1", CreateStoreCode = store, InvoiceContactEmail = "ada@example.com", CreateTime = DateTime.Now,
            GrossValueVatIncluded = 150m, DiscountValue = 10m, NetValueVatIncluded = 140m,
            OrderDetailsDto = new object[]
            {
                new { RowNumber = 1, Barcode, Quantity = 2m, GrossUnitValueVatIncluded = 50m, RowDiscountValue = 10m, NetRowValueVatIncluded = 90m, VatCode = "22", VatRate = 22m },
                new { RowNumber = 2, StyleCode = "P1-BLK-M", Quantity = 1m, GrossUnitValueVatIncluded = 50m, NetRowValueVatIncluded = 50m, VatCode = "22", VatRate = 22m },
            },
            OrderPaymentsDto = new[] { new { PaymentTypeCode = "CC", Amount = paid } }
        };
        var created = await api.Post("api/Orders", Order(number, "S1", 140m));
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        var id = Id((await created.Content.ReadFromJsonAsync<JsonNode>())["orderId"]);

        var one = await api.Get<JsonNode>($"api/Orders/{id}");
        Assert.Equal((number, "WEB-1"), ((int)one["orderNumber"], (string)one["externalId"]));
        // No delivery store is sent, yet deliveryStoreCode comes back as the create store, S1.
        Assert.Equal("S1", (string)one["deliveryStoreCode"]);
        var lines = one["orderDetailsDto"].AsArray();
        Assert.Equal(new[] { 90m, 50m }, lines.Select(l => (decimal)l["netRowValueVatIncluded"]));
        // VatRate is sent as 22 and read back as the fraction 0.22.
        Assert.All(lines, l => Assert.Equal(0.22m, (decimal)l["vatRate"]));
        Assert.Equal(140m, (decimal)one["orderPaymentsDto"][0]["amount"]);
        var list = await api.Get<JsonArray>("api/Orders/filter?storeCode=S1");
        Assert.Equal(id, Id(Assert.Single(list)["orderId"]));

        // There are three refusals: order number 0, unknown store XX, and payments of 100 against
        // an order net of 140.
        await Refused(api.Post("api/Orders", Order(0, "S1", 140m)), "Orders.OrderNumber is mandatory!");
        await Refused(api.Post("api/Orders", Order(2, "XX", 140m)), "Orders.CreateStoreCode XX not found in IPOS!");
        await Refused(api.Post("api/Orders", Order(2, "S1", 100m)), "Orders.OrderPayments value must be equal with the value of the order!");
        await Refused(Get($"api/Orders/{Guid.NewGuid()}"), "Order not found");

        // Shipped at once and sent without a payment list: the order is saved with its receipt.
        var row = new { RowNumber = 1, Barcode, Quantity = 1m, GrossUnitValueVatIncluded = 50m, NetRowValueVatIncluded = 50m, VatCode = "22", VatRate = 22m };
        // This reuses the same number with store WH. It has a null payment list and a fulfilment
        // that covers its one row. The test expects it to be accepted and saved with a receipt of
        // 50, the row's net value.
        var unpaid = await api.Post("api/Orders", new
        {
            OrderNumber = number, CreateStoreCode = "WH", InvoiceContactEmail = "ada@example.com", CreateTime = DateTime.Now, GrossValueVatIncluded = 50m, NetValueVatIncluded = 50m,
            OrderDetailsDto = new[] { row }, OrderPaymentsDto = (object)null, FulfillmentsDto = new[] { new { FulfillmentId = "F1", CreateTime = DateTime.Now, FulfillementOrderDetails = new[] { row } } }
        });
        Assert.True(unpaid.IsSuccessStatusCode, await unpaid.Content.ReadAsStringAsync());
        var unpaidId = Id((await unpaid.Content.ReadFromJsonAsync<JsonNode>())["orderId"]);
        using (var uow = api.Open())
            Assert.Equal(50m, uow.Query<Receipts>().Single(r => r.OrderId == unpaidId).TotalAmount);
    }

    /// <summary>
    /// Creates an order with a gift-card row, discounted rows and a fulfilment, then sends a later
    /// refund on its own. It checks the vouchers, the receipts with their signs, and the movement
    /// discounts.
    /// </summary>
    [Fact]
    public async Task OrderGiftCardsFulfilmentsAndLaterRefundsAreBookedAtTheirOwnValuesOnTheOrder()
    {
        Reference();
        int number;
        Guid contactId;
        using (var uow = api.Open())
        {
            var contact = new Contacts(uow) { Email = "bea@example.com", FirstName = "Bea", CountryId = uow.Query<Countries>().Single() };
            // The payment type CC may already exist, made by another test in the shared database.
            // It is only added when missing.
            if (!uow.Query<PosPaymentTypes>().Any(p => p.Code == "CC")) new PosPaymentTypes(uow) { Code = "CC", Name = "Card" };
            new DiscountCauses(uow) { Code = "D1", Name = "Sale" };
            new VoucherGenerators(uow) { Code = "GC", Prefix = "04", ValidityDays = 365 }; // no voucher yet
            uow.CommitChanges();
            contactId = contact.ContactId;
            number = new OrderService(uow).GetNextProgressiveAndIncrement("Orders", DateTime.Now.Year, 0, 0);
        }
        // Each row also carries one discount line, with cause D1 and the same value as
        // RowDiscountValue.
        object Row(int row, decimal quantity, decimal discount, decimal net) => new
        {
            RowNumber = row, Barcode, Quantity = quantity, GrossUnitValueVatIncluded = 50m, RowDiscountValue = discount, NetRowValueVatIncluded = net,
            VatCode = "22", VatRate = 22m, OrderDetailDiscounts = new[] { new { DiscountCauseCode = "D1", DiscountValue = discount } }
        };
        // Gross is 2 × 50 + 1 × 50 + 2 × 25 = 200, discount is 10 + 5 = 15, and net is 90 + 45 +
        // 50 = 185, which matches the single card payment.
        object Order(string email, object fulfilments, object refunds) => new
        {
            OrderNumber = number, CreateStoreCode = "WH", InvoiceContactEmail = email, CreateTime = DateTime.Now,
            GrossValueVatIncluded = 200m, DiscountValue = 15m, NetValueVatIncluded = 185m,
            OrderDetailsDto = new[]
            {
                Row(1, 2m, 10m, 90m), Row(2, 1m, 5m, 45m),
                new { RowNumber = 3, Barcode, Quantity = 2m, GrossUnitValueVatIncluded = 25m, NetRowValueVatIncluded = 50m, VatCode = "22", VatRate = 22m, HasGiftCard = true },
            },
            OrderPaymentsDto = new[] { new { PaymentTypeCode = "CC", Amount = 185m } },
            FulfillmentsDto = fulfilments, RefundsDto = refunds
        };
        // An unknown invoice email is refused, and the message names the field
        // InvoiceContactExternalId with the email.
        await Refused(api.Post("api/Orders", Order("nobody@example.com", null, null)), "Orders.InvoiceContactExternalId 'nobody@example.com' not found in IPOS!");
        // The fulfilment covers rows 1 and 2 only. Row 3, the gift card, is not in it.
        var created = await api.Post("api/Orders", Order("bea@example.com", new[] { new { FulfillmentId = "F1", CreateTime = DateTime.Now, FulfillementOrderDetails = new[] { Row(1, 2m, 10m, 90m), Row(2, 1m, 5m, 45m) } } }, null));
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        var id = Id((await created.Content.ReadFromJsonAsync<JsonNode>())["orderId"]);
        // The refund comes later, on its own: the order is found by its number and the row by the stored fulfilment.
        var refunded = await api.Post("api/Orders", Order("bea@example.com", null, new[] { new { RefundId = "R1", CreateTime = DateTime.Now, RefundOrderDetails = new[] { Row(1, 1m, 5m, 45m) } } }));
        Assert.True(refunded.IsSuccessStatusCode, await refunded.Content.ReadAsStringAsync());

        using (var uow = api.Open())
        {
            // Row 3 has HasGiftCard with quantity 2 at 25, and two vouchers of 25 are expected for
            // the contact.
            Assert.Equal(new[] { 25m, 25m }, uow.Query<Vouchers>().Where(v => v.ContactId == contactId).Select(v => v.DiscountValue).ToArray());
            // One receipt with sign 1 is expected for the fulfilment and one with sign -1 for the
            // refund.
            Assert.Equal(new[] { -1, 1 }, uow.Query<Receipts>().Where(r => r.OrderId == id).Select(r => r.TransactionSign).OrderBy(s => s).ToArray());
            var discounts = uow.Query<MovementDiscounts>().Where(d => d.MovementId.ReceiptId.OrderId == id && d.MovementId.ReceiptId.TransactionSign == 1);
            // Only the sale receipt (sign 1) is checked. Its movement discounts are rows 2 and 1
            // at 5 and 10, sorted by value.
            Assert.Equal(new[] { 5m, 10m }, discounts.Select(d => d.DiscountValue).OrderBy(v => v).ToArray());
        }
    }

    /// <summary>
    /// An order counts as DELIVERED when a receipt points to it; otherwise it is ORDERED. The list
    /// filter matches the destination store.
    /// </summary>
    [Fact]
    public async Task OrderStatusIsDeliveredOnceAReceiptNamesTheOrderAndListsByDestinationStore()
    {
        Reference();
        using (var uow = api.Open())
        {
            var shop = uow.Query<Stores>().Single(s => s.Code == "S1");
            var delivered = new Orders(uow) { ExternalCode = "EXT-1", DestinationStoreId = shop };
            new Orders(uow) { ExternalCode = "EXT-2", DestinationStoreId = uow.Query<Stores>().Single(s => s.Code == "WH") };
            uow.CommitChanges();
            // The receipt refers to the order only by delivered.OrderId, and it is written in its
            // own commit after the orders.
            new Receipts(uow) { OrderId = delivered.OrderId, StoreId = shop };
            uow.CommitChanges();
        }
        Assert.Equal("DELIVERED", (string)(await api.Get<JsonNode>("api/OrdersStatus/EXT-1"))["status"]);
        Assert.Equal("ORDERED", (string)(await api.Get<JsonNode>("api/OrdersStatus/EXT-2"))["status"]);
        var list = await api.Get<JsonArray>("api/OrdersStatus/filter?storeCode=S1");
        Assert.Equal("EXT-1", (string)Assert.Single(list)["externalCode"]);

        // An unknown external code gives 404 here, where the other endpoints give 400.
        Assert.Equal(HttpStatusCode.NotFound, (await Get("api/OrdersStatus/NONE")).StatusCode);
    }

    [Fact]
    public async Task PickingContainersAreReadAndListedByStore()
    {
        Reference();
        Guid picking, box;
        using (var uow = api.Open())
        {
            var shop = uow.Query<Stores>().Single(s => s.Code == "S1");
            // Two containers are stored for S1, but only the one of type "pil" is expected from
            // the read and the list. The BOX container is refused as if it did not exist.
            var pick = new ProductContainers(uow) { ProductContainerName = "PL-1", StoreId = shop, ProductContainerTypeId = new ProductContainerTypes(uow) { Code = "pil" } };
            new ProductContainerDetails(uow) { ProductContainerId = pick, StyleId = uow.Query<Styles>().Single(), Quantity = 3, RowId = 1 };
            var other = new ProductContainers(uow) { ProductContainerName = "BX-1", StoreId = shop, ProductContainerTypeId = new ProductContainerTypes(uow) { Code = "BOX" } };
            uow.CommitChanges();
            (picking, box) = (pick.ProductContainerId, other.ProductContainerId);
        }
        var one = await api.Get<JsonNode>($"api/ProductContainers/productContainerId?productContainerId={picking}");
        Assert.Equal("PL-1", (string)one["productContainerName"]);
        var line = Assert.Single(one["productContainerDetails"].AsArray());
        // The detail holds a style, and the API returns that style's barcode with the quantity 3.
        Assert.Equal((Barcode, 3m), ((string)line["barcode"], (decimal)line["quantity"]));
        var list = await api.Get<JsonArray>("api/ProductContainers/filter?storeCode=S1");
        Assert.Equal(picking, Id(Assert.Single(list)["productContainerId"]));

        await Refused(Get($"api/ProductContainers/productContainerId?productContainerId={box}"), "does not exist");
    }

    /// <summary>
    /// A purchase order for S1 is read by its Guid. Its PurchaseOrderId 7 is returned as
    /// orderNumber, and the product's line comes back with its barcode.
    /// </summary>
    [Fact]
    public async Task PurchaseOrdersAreReadAndListedByStore()
    {
        Reference();
        Guid id;
        using (var uow = api.Open())
        {
            var order = new PurchaseOrders(uow)
            {
                PurchaseOrderId = 7, SupplierId = new Companies(uow) { Code = "SUP1" }, StoreId = uow.Query<Stores>().Single(s => s.Code == "S1"),
                DeliveryStartDate = new DateTime(2026, 4, 1)
            };
            new PurchaseOrderProducts(uow) { PurchaseOrderGuid = order, PurchaseOrderProductId = 1, ProductId = uow.Query<Products>().Single(), Quantity = 12 };
            uow.CommitChanges();
            id = order.PurchaseOrderGuid;
        }
        var one = await api.Get<JsonNode>($"api/PurchaseOrders/{id}");
        Assert.Equal((7, "SUP1"), ((int)one["orderNumber"], (string)one["supplierCode"]));
        var line = Assert.Single(one["purchaseOrdersDetails"].AsArray());
        Assert.Equal((Barcode, 12m), ((string)line["barcode"], (decimal)line["quantity"]));
        Assert.Single(await api.Get<JsonArray>("api/PurchaseOrders/filter?storeCode=S1"));
        // The store filter returns only S1's order, so WH's list is empty.
        Assert.Empty(await api.Get<JsonArray>("api/PurchaseOrders/filter?storeCode=WH"));

        await Refused(Get($"api/PurchaseOrders/{Guid.NewGuid()}"), "ERR_FETCH_DETAIL");
    }

    /// <summary>
    /// Two closures are stored, one for S1 with a VAT row and one for WH. The read returns Notes as
    /// fiscalClosureNumber and the user's name. The S1 filter returns only the first closure.
    /// </summary>
    [Fact]
    public async Task StoreDayClosuresAreReadWithTheirVatsAndListedByStore()
    {
        Reference();
        Guid id;
        using (var uow = api.Open())
        {
            var user = new SecuritySystemUser(uow) { UserName = "Admin", UserCode = 1 };
            var closure = new StoreDayCloses(uow) { StoreId = uow.Query<Stores>().Single(s => s.Code == "S1"), UserId = user, CashRegister = 1, Notes = "Z-12", CertifyTime = DateTime.Now, ReceivedTime = DateTime.Now };
            new StoreDayCloseVats(uow) { StoreDayCloseId = closure, VatId = uow.Query<Vats>().Single(), VatRate = 22, ValueVatExcluded = 100, VatValue = 22, ValueVatIncluded = 122, DocumentType = 'R' };
            new StoreDayCloses(uow) { StoreId = uow.Query<Stores>().Single(s => s.Code == "WH"), UserId = user, CertifyTime = DateTime.Now, ReceivedTime = DateTime.Now };
            uow.CommitChanges();
            id = closure.StoreDayCloseId;
        }
        var one = await api.Get<JsonNode>($"api/StoreDayClosures/{id}");
        Assert.Equal(("Z-12", "Admin"), ((string)one["fiscalClosureNumber"], (string)one["username"]));
        var vat = Assert.Single(one["vats"].AsArray());
        Assert.Equal(("22", 122m), ((string)vat["vatCode"], (decimal)vat["valueVatIncluded"]));
        var list = await api.Get<JsonArray>("api/StoreDayClosures/filter?storeCode=S1");
        Assert.Equal(id, Id(Assert.Single(list)["storeDayCloseId"]));

        await Refused(Get($"api/StoreDayClosures/{Guid.NewGuid()}"), "StoreDayClose not found");
    }

    /// <summary>
    /// Movements are posted against two cause groups with AvailableStockSign +1 and -1. The test
    /// checks stock by barcode, by style and store, and in both lists.
    /// </summary>
    [Fact]
    public async Task StocksFollowTheMovementsWrittenByCauseGroupSign()
    {
        Reference();
        using (var uow = api.Open())
        {
            new Currencies(uow) { CurrencyId = "EUR" };
            new Causes(uow) { CauseId = 501, Name = "Load", CauseGroupId = new CauseGroups(uow) { Code = "IN", AvailableStockSign = 1 } };
            new Causes(uow) { CauseId = 502, Name = "Sale", CauseGroupId = new CauseGroups(uow) { Code = "OUT", AvailableStockSign = -1 } };
            uow.CommitChanges();
        }
        // Each movement is a single line with an ExternalId. Resending the same ExternalId is how
        // the test checks what happens to a repeated movement.
        async Task Move(string id, string store, int cause, decimal quantity)
        {
            var response = await api.Post("api/Movements", new { ExternalId = id, CreateTime = DateTime.Now, StoreCode = store, CauseId = cause, Barcode, Quantity = quantity, CurrencyCode = "EUR" });
            Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        }
        foreach (var (id, store, cause, quantity) in new[] { ("M1", "WH", 501, 8m), ("M2", "S1", 501, 5m), ("M3", "S1", 502, 2m) })
            await Move(id, store, cause, quantity);
        // M1 is sent again with 10. The expected total of 13 is 10 + 5 - 2, so the second M1
        // stands in place of the first 8 and is not added to it.
        await Move("M1", "WH", 501, 10m);
        Assert.Equal(13, (int)(await api.Get<JsonNode>($"api/Stocks/{Barcode}"))["availableQuantity"]);
        // The stock call takes the style code P1-BLK-M, returns the barcode, and gives S1's own
        // quantity, 5 - 2 = 3.
        var shop = await api.Get<JsonNode>("api/Stocks/P1-BLK-M/S1");
        Assert.Equal((Barcode, "S1", 3), ((string)shop["barcode"], (string)shop["storeCode"], (int)shop["availableQuantity"]));
        var all = Assert.Single(await api.Get<JsonArray>("api/Stocks/filter"));
        Assert.Equal(("P1", 13), ((string)all["productCode"], (int)all["availableQuantity"]));
        // toDate is set to tomorrow so that the movements made today fall in the range.
        var inShop = Assert.Single(await api.Get<JsonArray>($"api/Stocks/filter/S1?fromDate=2000-01-01&toDate={DateTime.Now.AddDays(1):yyyy-MM-dd}"));
        Assert.Equal(3, (int)inShop["availableQuantity"]);

        await Refused(Get("api/Stocks/0000000000000"), "No data found for the given barcode: 0000000000000");
    }
}
