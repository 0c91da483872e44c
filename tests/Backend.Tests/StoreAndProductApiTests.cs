/*
 * Calls the reference-data endpoints over HTTP: product groups and types, seasons, size classes,
 * sizes, units of measure, VATs, products, stores and suppliers. Each test checks the create, read
 * and list round trip of one endpoint together with one refusal. Most create a record, find it in
 * the list by name, read it back by the externalId the list returned, and then expect a 400 for id
 * 999. Rows an endpoint refers to are first written straight into the database through api.Open.
 */
using DevExpress.Xpo;
using System.Net;
using System.Text.Json.Nodes;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Api")]
public class StoreAndProductApiTests : IClassFixture<ApiFactory>
{
    readonly ApiFactory api;
    public StoreAndProductApiTests(ApiFactory api) { this.api = api; }

    /// <summary>
    /// A refusal must be a 400 whose body is exactly the given message text.
    /// </summary>
    static async Task AssertRefused(HttpResponseMessage response, string message)
    {
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal(message, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ProductGroupsAreCreatedReadAndListed()
    {
        Assert.True((await api.Post("api/ProductGroups", new { ExternalId = "G1", Name = "Frames" })).IsSuccessStatusCode);
        // Assert.Single with a name filter finds this test's group even if the list holds other
        // rows.
        var group = Assert.Single(await api.Get<JsonArray>("api/ProductGroups"), g => (string)g["name"] == "Frames");
        var one = await api.Get<JsonNode>($"api/ProductGroups/{(string)group["externalId"]}");
        Assert.Equal("Frames", (string)one["name"]);

        // The messages differ from endpoint to endpoint, so each test keeps its own exact text.
        await AssertRefused(await api.CreateClient().GetAsync("api/ProductGroups/999"), "The ProductGroup with specified ProductGroupId does not exist");
    }

    [Fact]
    public async Task ProductTypesAreCreatedReadAndListed()
    {
        Assert.True((await api.Post("api/ProductTypes", new { ExternalId = "T1", Name = "Sunglasses" })).IsSuccessStatusCode);
        var type = Assert.Single(await api.Get<JsonArray>("api/ProductTypes"), t => (string)t["name"] == "Sunglasses");
        var one = await api.Get<JsonNode>($"api/ProductTypes/{(string)type["externalId"]}");
        Assert.Equal("Sunglasses", (string)one["name"]);

        await AssertRefused(await api.CreateClient().GetAsync("api/ProductTypes/999"), "No ProductType found with this Id");
    }

    [Fact]
    public async Task ProductsGetAGeneratedIdAPlaceholderStyleAndTheirBarcode()
    {
        using (var uow = api.Open())
        {
            // These rows match what the product post refers to: VAT code 22, the E13 barcode type
            // and the placeholder "-" subfamily, colour and size.
            new ProductSubfamilies(uow) { Code = "-", Name = "None" };
            new Colors(uow) { Code = "-", Name = "No color" };
            new Sizes(uow) { Code = "-", Name = "No size" };
            new Vats(uow) { Code = "22", Name = "VAT 22%" };
            new BarcodeTypes(uow) { Code = "E13" };
            uow.CommitChanges();
        }
        var created = await api.Post("api/Products", new { Code = "P1", Name = "Frame", VatCode = "22", Barcodes = new[] { new { Barcode = "8001234567897", IsDefault = true } } });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        string productId = (string)JsonNode.Parse(await created.Content.ReadAsStringAsync())["productId"];
        // The product id is not posted; it comes back generated, four characters long.
        Assert.Equal(4, productId.Length);

        var product = await api.Get<JsonNode>($"api/Products/{productId}");
        Assert.Equal("Frame", (string)product["name"]);
        var style = Assert.Single(product["styles"].AsArray());
        // The placeholder style shows the colour by its name and the size by its code, with the
        // posted barcode.
        Assert.Equal(("No color", "-", "8001234567897"), ((string)style["color"], (string)style["size"], (string)style["barcode"]));
        Assert.Contains(await api.Get<JsonArray>("api/Products/filter"), p => (string)p["productId"] == productId);

        // VAT code 99 was never created, so the product is refused with this message.
        await AssertRefused(await api.Post("api/Products", new { Code = "P2", VatCode = "99" }), "Vats with ExternalId 99 does not exist in MELRATRA");

        // The delete names the product by the query parameter productId, and a later read is
        // refused.
        Assert.True((await api.CreateClient().DeleteAsync($"api/Products?productId={productId}")).IsSuccessStatusCode);
        await AssertRefused(await api.CreateClient().GetAsync($"api/Products/{productId}"), "The Product with the specified ProductId does not exist");
    }

    [Fact]
    public async Task SeasonsAreCreatedReadAndListed()
    {
        Assert.True((await api.Post("api/Seasons", new { ExternalId = "SS26", Name = "Spring 2026", Year = 2026 })).IsSuccessStatusCode);
        var season = Assert.Single(await api.Get<JsonArray>("api/Seasons"), s => (string)s["name"] == "Spring 2026");
        var one = await api.Get<JsonNode>($"api/Seasons/{(string)season["externalId"]}");
        Assert.Equal("Spring 2026", (string)one["name"]);

        await AssertRefused(await api.CreateClient().GetAsync("api/Seasons/999"), "No Season found with this Id");
    }

    [Fact]
    public async Task SizesBelongToAnExistingSizeClass()
    {
        using (var uow = api.Open())
        {
            new SizeClasses(uow) { Code = "EU", Name = "European" };
            uow.CommitChanges();
        }
        Assert.True((await api.Post("api/Sizes", new { SizeClassCode = "EU", Code = "42", Name = "Forty-two", SizeOrder = 3 })).IsSuccessStatusCode);
        var size = await api.Get<JsonNode>("api/Sizes/42");
        // sizeRangePrice was not posted and comes back as 1.
        Assert.Equal(("European", "Forty-two", 1, 3), ((string)size["sizeClassName"], (string)size["name"], (int)size["sizeRangePrice"], (int)size["sizeOrder"]));
        Assert.Contains(await api.Get<JsonArray>("api/Sizes"), s => (string)s["code"] == "42");

        // Size class XX does not exist, so the size is refused.
        await AssertRefused(await api.Post("api/Sizes", new { SizeClassCode = "XX", Code = "43" }), "Size ClassId XX not found in Ipos");
    }

    [Fact]
    public async Task SizeClassesAreCreatedReadAndListed()
    {
        Assert.True((await api.Post("api/SizeClasses", new { ExternalId = "US", Name = "American" })).IsSuccessStatusCode);
        var sizeClass = Assert.Single(await api.Get<JsonArray>("api/SizeClasses"), c => (string)c["name"] == "American");
        var one = await api.Get<JsonNode>($"api/SizeClasses/{(string)sizeClass["externalId"]}");
        Assert.Equal("American", (string)one["name"]);

        await AssertRefused(await api.CreateClient().GetAsync("api/SizeClasses/999"), "No SizeClass found with this Id");
    }

    [Fact]
    public async Task StoresAreCreatedReadByIdListedAndDeleted()
    {
        using (var uow = api.Open())
        {
            new Companies(uow) { Code = "C1", Name = "Retail" };
            // The country is stored with code I, ISO2 IT and ISO3 ITA; the store post names it by
            // ISO3 and the read returns ISO2.
            new Countries(uow) { Code = "I", Name = "Italia", CodeISO2 = "IT", CodeISO3 = "ITA" };
            uow.CommitChanges();
        }
        var created = await api.Post("api/Stores", new { Code = "S01", Name = "Milano", CompanyCode = "C1", CountryCode = "ITA" });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        Assert.Contains(await api.Get<JsonArray>("api/Stores"), s => (string)s["code"] == "S01");
        int storeId;
        // The store's key is taken from the database, not from the create or list replies.
        using (var uow = api.Open())
            storeId = uow.Query<Stores>().Single(s => s.Code == "S01").StoreId;

        var store = await api.Get<JsonNode>($"api/Stores/{storeId}");
        Assert.Equal(("Milano", "Retail", "IT"), ((string)store["name"], (string)store["companyName"], (string)store["countryCode"]));

        // The delete's query parameter is named storeCode, yet it carries the numeric StoreId.
        Assert.True((await api.CreateClient().DeleteAsync($"api/Stores?storeCode={storeId}")).IsSuccessStatusCode);
        await AssertRefused(await api.CreateClient().GetAsync($"api/Stores/{storeId}"), "The Store with the specified StoreId does not exist");
    }

    [Fact]
    public async Task SuppliersAreUpdatedByCodeAndListedByType()
    {
        int companyId;
        using (var uow = api.Open())
        {
            var supplier = new Companies(uow) { Code = "F01", Name = "Old name", Type = new CompanyTypes(uow) { Code = "SUP" } };
            uow.CommitChanges();
            companyId = supplier.CompanyId;
        }
        // F01 already exists, so this post updates it and the reply carries the same companyId.
        var updated = await api.Post("api/Suppliers", new { Code = "F01", Name = "Lenses Ltd" });
        Assert.Equal(companyId, (int)JsonNode.Parse(await updated.Content.ReadAsStringAsync())["companyId"]);
        // Assert.Single over the whole list means the suppliers list must hold only this one
        // company.
        var listed = Assert.Single(await api.Get<JsonArray>("api/Suppliers"));
        // isInConsignment was not posted and comes back true.
        Assert.Equal(("Lenses Ltd", true), ((string)listed["name"], (bool)listed["isInConsignment"]));
        Assert.Equal("F01", (string)(await api.Get<JsonNode>($"api/Suppliers/{companyId}"))["code"]);

        // VAT code 99 does not exist, so the supplier is refused.
        await AssertRefused(await api.Post("api/Suppliers", new { Code = "F02", VatCode = "99" }), "The Vat with the specified VatCode does not exist");
    }

    [Fact]
    public async Task UnitsOfMeasureAreCreatedReadAndListed()
    {
        Assert.True((await api.Post("api/UnitsOfMeasure", new { Code = "PZ", ExternalId = "PZ", Name = "Piece" })).IsSuccessStatusCode);
        var unit = Assert.Single(await api.Get<JsonArray>("api/UnitsOfMeasure"), u => (string)u["name"] == "Piece");
        var one = await api.Get<JsonNode>($"api/UnitsOfMeasure/{(string)unit["externalId"]}");
        Assert.Equal("Piece", (string)one["name"]);

        var refused = await api.CreateClient().GetAsync("api/UnitsOfMeasure/999");
        // Only the status is checked here, not the message text.
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
    }

    [Fact]
    public async Task VatsKeepTheirRateInACountryRateOfTheSameCode()
    {
        var created = await api.Post("api/Vats", new { Code = "10", Name = "VAT 10%", Rate = 10 });
        // The rate must come back on the create reply, on the read by code 10 and in the list.
        Assert.Equal(10m, (decimal)JsonNode.Parse(await created.Content.ReadAsStringAsync())["rate"]);
        Assert.Equal(10m, (decimal)(await api.Get<JsonNode>("api/Vats/10"))["rate"]);
        Assert.Contains(await api.Get<JsonArray>("api/Vats"), v => (string)v["code"] == "10" && (decimal)v["rate"] == 10m);

        // This VAT lacks both name and rate, and the message names the name.
        await AssertRefused(await api.Post("api/Vats", new { Code = "4" }), "Name cannot be null");
    }
}
