/*
 * Checks the Shopify webhook endpoints end to end: each test first creates records in a shop on
 * the local outside-services server through Shop, then posts only the record's id to
 * api/ShopifyContacts or api/ShopifyOrders and reads what the backend saved through an XPO unit of
 * work. Reference seeds the store, VAT, card type, payment type and the connector settings that
 * point the backend at this shop's Link and Token, so it must run before any webhook is posted.
 * The contact test also reads back from the shop what the backend wrote there.
 */
using DevExpress.Xpo;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// Classes in the Api collection run one after another, not in parallel.
/// </summary>
[Collection("Api")]
public class ShopifyWebhookApiTests : IClassFixture<ApiFactory>
{
    readonly ApiFactory api;
    /// <summary>
    /// The shop named webhooks; its Link is what Reference saves as the store link setting.
    /// </summary>
    readonly Shop shop = new("webhooks");
    /// <summary>
    /// StandIn.Start builds and starts the outside-services server once per run, so the Shop calls
    /// have a server to reach.
    /// </summary>
    public ShopifyWebhookApiTests(ApiFactory api) { this.api = api; StandIn.Start(); }

    /// <summary>Store SH of an Italian company, VAT 22, a card type, the card payment and the connector's settings.</summary>
    void Reference()
    {
        using var uow = api.Open();
        // Both facts call Reference on the same class fixture, so an existing store SH ends the
        // seeding instead of adding a second copy.
        if (uow.Query<Stores>().Any(s => s.Code == "SH")) return;
        var italy = new Countries(uow) { Code = "IT", CodeISO2 = "IT", Name = "Italy", CurrencyId = new Currencies(uow) { CurrencyId = "EUR" } };
        var company = new Companies(uow) { Code = "C1", Name = "Retail", CountryId = italy };
        var store = new Stores(uow) { Code = "SH", Name = "Web shop", CompanyId = company, CountryId = italy };
        new CountryVats(uow) { Code = "22", Rate = 22, VatId = new Vats(uow) { Code = "22" }, CountryId = italy };
        var cardType = new FidelityCardTypes(uow) { Name = "Web", Prefix = "04", CompanyId = company };
        new PosPaymentTypes(uow) { Code = "DC1", Name = "Card" };
        // Committing first gives the store and card type their keys, which the loop below writes
        // as setting values.
        uow.CommitChanges();
        // These four settings tie the connector to this test's shop: its Link and Token, the store
        // that imported contacts are created in (SH in the assertion below), and the type of the
        // card issued to them.
        foreach (var (name, value) in new[] { ("IposConnectorShopifyStoreLink", shop.Link), ("IposConnectorShopifyAccesToken", Shop.Token),
                     ("IposConnectorShopifyStoreID", store.StoreId.ToString()), ("IposConnectorShopifyFidelityCardTypeID", cardType.FidelityCardTypeId.ToString()) })
            new StoreSetup(uow) { ParameterName = name, ParameterValue = value };
        uow.CommitChanges();
    }

    [Fact]
    public async Task CustomerWebhookImportsTheShopCustomerAndWritesItsNewCardBack()
    {
        Reference();
        long id = (long)(await shop.Customer("Anna", "anna.hook@example.com"))["id"];

        var posted = await api.Post("api/ShopifyContacts", new { id });
        Assert.True(posted.IsSuccessStatusCode, await posted.Content.ReadAsStringAsync());
        using var uow = api.Open();
        // The contact is found by ExternalCode, which holds the shop customer id as text; Single
        // also fails if the webhook created it twice.
        var contact = uow.Query<Contacts>().Single(c => c.ExternalCode == id.ToString());
        // address1 and address2 of the shop address come back as street name and number, and the
        // create store is the one from the store-id setting.
        Assert.Equal(("Anna", "Via Roma", "1", "SH"), (contact.FirstName, contact.StreetName, contact.StreetNumber, contact.CreateStoreId.Code));
        // The barcode of the one card issued to the contact must equal the fidelity_card metafield
        // the backend wrote on the shop customer.
        Assert.Equal(contact.FidelityCardsCollection.Single().CardBarcode, (string)(await shop.Metafields(id)).Single(m => (string)m["key"] == "fidelity_card")["value"]);

        // Id 1 was not returned by the shop here, so its import is expected to fail with a 500
        // rather than create a contact.
        Assert.Equal(HttpStatusCode.InternalServerError, (await api.Post("api/ShopifyContacts", new { id = 1 })).StatusCode);
    }

    [Fact]
    public async Task OrderWebhookImportsTheShopOrderOfAMappedVariantAndRefusesAnUnmappedOne()
    {
        Reference();
        var customer = await shop.Customer("Bruno", "bruno.hook@example.com");
        // Two variants at 40 each, one per barcode; only the first is mapped below.
        var variants = (await shop.Product("Shirt", "8000000000011", "8000000000012"))["variants"];
        using (var uow = api.Open())
        {
            var style = new Styles(uow) { Code = "SHIRT-BLUE", ProductId = new Products(uow) { ProductId = "SH01", Code = "SHIRT", Name = "Shirt" } };
            // The order import is given an existing contact whose ExternalCode is the shop
            // customer id.
            new Contacts(uow) { ContactId = Guid.NewGuid(), FirstName = "Bruno", LastName = "Rossi", Email = "bruno.hook@example.com", ExternalCode = customer["id"].ToString() };
            // Committed before the ExportData row because StyleId is only known once the style is
            // saved.
            uow.CommitChanges();
            // Only the first variant gets a SHPAP-Styles row mapping the shop variant id
            // (ExportKey) to the style id (InternalKey); the second stays unmapped.
            new ExportData(uow) { ExportType = "SHPAP-Styles", InternalKey = style.StyleId.ToString(), ExportKey = variants[0]["id"].ToString() };
            uow.CommitChanges();
        }
        long mapped = await shop.Order(customer, variants[0], 2), unmapped = await shop.Order(customer, variants[1], 1);

        var posted = await api.Post("api/ShopifyOrders", new { id = mapped });
        Assert.True(posted.IsSuccessStatusCode, await posted.Content.ReadAsStringAsync());
        // The order of the unmapped variant fails with a 500, and the check further down proves
        // nothing of it was saved.
        Assert.Equal(HttpStatusCode.InternalServerError, (await api.Post("api/ShopifyOrders", new { id = unmapped })).StatusCode);
        using var check = api.Open();
        var order = check.Query<Orders>().Single(o => o.ExternalCode == mapped.ToString());
        // The net value is 2 × 40 = 80 with VAT included, and the alternative address is built
        // from the order's shipping address, which is the customer's default address.
        Assert.Equal((80m, "Via Roma", "1", "bruno.hook@example.com"), (order.NetValueVatIncluded, order.AlternativeAddressId.StreetName, order.AlternativeAddressId.StreetNumber, order.AlternativeAddressId.Email));
        var line = order.OrderDetailsCollection.Single();
        // VatRate keeps the fraction 0.22 from the tax line's rate, not 22.
        Assert.Equal(("SHIRT-BLUE", 2m, 0.22m), (line.StyleId.Code, line.OrderedQuantity, line.VatRate));
        Assert.False(check.Query<Orders>().Any(o => o.ExternalCode == unmapped.ToString()));

        // 2 at 40 less a 10.00 line discount, both shipped, then 1 refunded: the refund is 35.00
        var discounted = new { variant_id = (long)variants[0]["id"], price = "40.00", quantity = 2, tax_lines = new[] { new { rate = 0.22m, price = "12.62" } }, discount_allocations = new[] { new { amount = "10.00" } } };
        // Sent with Send rather than Order because this order carries its own price, discount,
        // fulfillment and refund; the tax price 12.62 is the VAT share of the discounted 70, as 70
        // × 22 / 122.
        long refunded = (long)(await shop.Send(HttpMethod.Post, "orders.json", new { order = new { customer = new { id = (long)customer["id"] }, shipping_address = customer["default_address"], line_items = new[] { discounted },
            fulfillments = new[] { new { line_items = new[] { new { discounted.variant_id, discounted.quantity } } } }, refunds = new[] { new { refund_line_items = new[] { new { quantity = 1, line_item = discounted } } } } } }))["order"]["id"];
        // The discount cause -4 is added only if missing, before the discounted order is imported.
        using (var uow = api.Open()) { if (!uow.Query<DiscountCauses>().Any(d => d.Code == "-4")) new DiscountCauses(uow) { Code = "-4", Name = "Shop discount" }; uow.CommitChanges(); }
        posted = await api.Post("api/ShopifyOrders", new { id = refunded });
        Assert.True(posted.IsSuccessStatusCode, await posted.Content.ReadAsStringAsync());
        using var refund = api.Open();
        var refundedOrder = refund.Query<Orders>().Single(o => o.ExternalCode == refunded.ToString());
        // The refund shows as the order's receipt with TransactionSign -1; 35 is half of the 70
        // left after the discount over two units, for the one unit refunded.
        Assert.Equal(35m, refund.Query<Receipts>().Single(r => r.OrderId == refundedOrder.OrderId && r.TransactionSign == -1).TotalAmount);
    }
}

/// <summary>A shop of its own in the stand-in, called as the connector calls it, to put there the records a job reads.</summary>
sealed class Shop(string name)
{
    /// <summary>
    /// The same token is saved in Reference as the connector's access token setting and sent on
    /// every call here.
    /// </summary>
    public const string Token = "backend-shop-token";
    /// <summary>
    /// One client shared by all shops and tests.
    /// </summary>
    static readonly HttpClient http = new();
    /// <summary>
    /// Each name gives its own path on the server, so this class's records stay apart from those of
    /// other shops.
    /// </summary>
    public readonly string Link = $"{StandIn.Url}/shopify/{name}";

    public async Task<JsonNode> Send(HttpMethod method, string path, object body = null)
    {
        // Calls go to the admin API path under the shop's Link; a null body sends a request with
        // no content, as the GET of metafields needs.
        var request = new HttpRequestMessage(method, $"{Link}/admin/api/2024-01/{path}") { Content = body == null ? null : JsonContent.Create(body) };
        request.Headers.Add("X-Shopify-Access-Token", Token);
        var response = await http.SendAsync(request);
        // A failed setup call fails the test with the server's reply as the message.
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
        return await response.Content.ReadFromJsonAsync<JsonNode>();
    }

    /// <summary>
    /// The customer's single address supplies the Via Roma / 1 street name and number that the
    /// contact and order tests expect.
    /// </summary>
    public async Task<JsonNode> Customer(string firstName, string email) => (await Send(HttpMethod.Post, "customers.json", new
    {
        customer = new { first_name = firstName, last_name = "Rossi", email, phone = "+39333111222",
            addresses = new[] { new { address1 = "Via Roma", address2 = "1", city = "Milano", zip = "20100", province_code = "MI", country_code = "IT" } } }
    }))["customer"];

    /// <summary>A product with a variant of each barcode, at 40.</summary>
    public async Task<JsonNode> Product(string title, params string[] barcodes) => (await Send(HttpMethod.Post, "products.json", new
    {
        product = new { title, variants = barcodes.Select(barcode => new { option1 = barcode, barcode, price = "40.00" }) }
    }))["product"];

    /// <summary>
    /// Returns the customer's metafields array, where the contact test looks for the fidelity_card
    /// key.
    /// </summary>
    public async Task<JsonArray> Metafields(JsonNode customerId) => (await Send(HttpMethod.Get, $"customers/{customerId}/metafields.json"))["metafields"].AsArray();

    /// <summary>An order of the customer for that many of the variant, at 22% VAT, shipped to the customer's address.</summary>
    public async Task<long> Order(JsonNode customer, JsonNode variant, int quantity) => (long)(await Send(HttpMethod.Post, "orders.json", new
    {
        order = new
        {
            customer = new { id = (long)customer["id"] }, shipping_address = customer["default_address"],
            line_items = new[] { new { variant_id = (long)variant["id"], quantity, tax_lines = new[] { new { rate = 0.22m, price = "14.43" } } } }
        }
    }))["order"]["id"];
}
