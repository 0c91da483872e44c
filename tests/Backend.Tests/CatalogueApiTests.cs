/*
 * Exercises the catalogue endpoints of the API: each test seeds rows through a unit of work from
 * the shared ApiFactory or posts JSON, reads them back by id, list or filter, and ends with a
 * request the API must refuse. Posts are repeated with the same external id or code to show they
 * update one row rather than add a second.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// Classes in the Api collection never run in parallel with each other, and IClassFixture hands
/// every test in this class the same ApiFactory instance.
/// </summary>
[Collection("Api")]
public class CatalogueApiTests : IClassFixture<ApiFactory>
{
    readonly ApiFactory api;
    public CatalogueApiTests(ApiFactory api) { this.api = api; }

    /// <summary>
    /// Compares the whole body, so any text around the error message fails the test.
    /// </summary>
    async Task Refused(Task<HttpResponseMessage> call, string message)
    {
        var response = await call;
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal(message, await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// The body is the assertion message, so a failing call shows the server's error text.
    /// </summary>
    async Task Ok(Task<HttpResponseMessage> call)
    {
        var response = await call;
        Assert.True(response.IsSuccessStatusCode, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task CompaniesAreReadOneAndAll()
    {
        int id;
        using (var uow = api.Open())
        {
            var italy = new Countries(uow) { Code = "IT", CodeISO2 = "IT", CodeISO3 = "ITA" };
            var company = new Companies(uow) { Code = "ACME", Name = "Acme Spa", ExternalCode = "X1", VatCode = "IT01", CountryId = italy };
            // CompanyId is read after the commit, once the database has assigned the key.
            uow.CommitChanges();
            id = company.CompanyId;
        }
        Assert.Equal("Acme Spa", (string)Assert.Single(await api.Get<JsonArray>("api/Companies"))["name"]);
        var one = await api.Get<JsonNode>($"api/Companies/{id}");
        // The company's ExternalCode, VatCode and its country's Code come back as externalId,
        // vatNumber and countryCode.
        Assert.Equal(new[] { "X1", "IT01", "IT" }, new[] { (string)one["externalId"], (string)one["vatNumber"], (string)one["countryCode"] });

        // An id one past the only company does not exist, and the API answers 400 with the message
        // rather than 404.
        await Refused(api.CreateClient().GetAsync($"api/Companies/{id + 1}"), "The Company with the specified CompanyId does not exist");
    }

    [Fact]
    public async Task DiscountTypesListVoucherGeneratorsThenCurrentCardPromotionsOfStoreOne()
    {
        var today = DateTime.Today;
        using (var uow = api.Open())
        {
            new VoucherGenerators(uow) { Code = "GIFT", Name = "Gift card", CategoryCode = "GIFT", IsEnabled = true };
            var store = new Stores(uow) { Code = "S1" };
            var card = new FidelityCardTypes(uow);
            // The store is committed first because its StoreId is needed for each PromotionStores
            // CompoundKey1 below.
            uow.CommitChanges();
            // SUMMER ends in ten days and stays current; OLD ended four months ago, so it is left
            // out of the list and P8 is refused.
            foreach (var (id, code, end) in new[] { (7, "SUMMER", today.AddDays(10)), (8, "OLD", today.AddMonths(-4)) })
            {
                // PromotionId is set by hand so the listed ids are P7 and P8.
                var promotion = new Promotions(uow) { PromotionId = id, Code = code, Name = code, EffectCategory = "PCT", CardTypeId = card };
                new PromotionStores(uow) { PromotionId = promotion, StoreId = store, IsEnabled = true, StartDate = today.AddDays(-30), EndDate = end,
                    CompoundKey1 = new() { PromotionId = id, StoreId = store.StoreId } };
            }
            uow.CommitChanges();
        }
        var list = await api.Get<JsonArray>("api/DiscountTypes");
        // Voucher generators are listed before promotions: GIFT shows as V1 with category
        // VOUCHERGEN-GIFT, SUMMER as P7 with PROMO-PCT.
        Assert.Equal(new[] { "V1 VOUCHERGEN-GIFT", "P7 PROMO-PCT" }, list.Select(d => $"{d["discountTypeId"]} {d["categoryCode"]}"));
        Assert.True((bool)list[1]["isEnabled"]);
        Assert.Equal("SUMMER", (string)(await api.Get<JsonNode>("api/DiscountTypes/P7"))["code"]);

        await Refused(api.CreateClient().GetAsync("api/DiscountTypes/P8"), "Discount type not found.");
    }

    [Fact]
    public async Task PriceListsAreUpsertedByExternalIdListedFromADateAndDeleted()
    {
        using (var uow = api.Open())
        {
            // EUR is the only currency stored, and although USD is posted the list below reports
            // EUR.
            new Currencies(uow) { CurrencyId = "EUR" };
            uow.CommitChanges();
        }
        // Both posts use ExternalId PL-OUT, so the second renames the same list instead of adding
        // one.
        foreach (var name in new[] { "Outlet", "Outlet 2025" })
            await Ok(api.Post("api/PriceLists", new { ExternalId = "PL-OUT", Code = "OUT", Name = name, PriceListType = "B2C", CreateTime = new DateTime(2025, 5, 1), CurrencyId = "USD", isVatIncluded = true }));
        // CreateTime 2025-05-01 falls after fromDate 2025-01-01, so the list passes the filter.
        var outlet = Assert.Single(await api.Get<JsonArray>("api/PriceLists/filter?fromDate=2025-01-01"));
        Assert.Equal("EUR", (string)outlet["currencyId"]);
        var one = await api.Get<JsonNode>($"api/PriceLists/{(int)outlet["priceListId"]}");
        Assert.Equal("Outlet 2025", (string)one["name"]);

        await Ok(api.CreateClient().DeleteAsync($"api/PriceLists?priceListId={(int)outlet["priceListId"]}"));
        await Refused(api.CreateClient().GetAsync($"api/PriceLists/{(int)outlet["priceListId"]}"), "The PriceList with the specified PriceListId does not exist");
    }

    [Fact]
    public async Task PriceListDetailsAreUpsertedByCodesAndFoundByPriceListAndProduct()
    {
        int listId;
        using (var uow = api.Open())
        {
            new PriceLists(uow) { Code = "ACQ", Name = "Purchase" };
            var retail = new PriceLists(uow) { Code = "B2C", Name = "Retail" };
            new Products(uow) { ProductId = "0001", Code = "SHIRT" };
            uow.CommitChanges();
            listId = retail.PriceListId;
        }
        // Two posts with the same list and product codes leave one detail, holding the later price
        // of 24.90.
        foreach (var price in new[] { 19.90m, 24.90m })
            await Ok(api.Post("api/PriceListDetails", new { PriceListCode = "B2C", ProductCode = "SHIRT", Price = price, StartDate = new DateTime(2025, 1, 1) }));
        var detail = Assert.Single(await api.Get<JsonArray>($"api/PriceListDetails/filter?priceListId={listId}"));
        // The detail is reported by ProductId 0001 though it was posted by the product's Code
        // SHIRT.
        Assert.Equal("0001", (string)detail["productId"]);
        Assert.Equal(24.90m, (decimal)(await api.Get<JsonNode>($"api/PriceListDetails/{listId}/0001"))["price"]);

        await Ok(api.CreateClient().DeleteAsync($"api/PriceListDetails?priceListId={listId}&productId=0001"));
        await Refused(api.CreateClient().GetAsync($"api/PriceListDetails/{listId}/0001"), "The PriceListDetail with the specified PriceListId or ProductId does not exist");
        // An unknown product Code is refused with its own message.
        await Refused(api.Post("api/PriceListDetails", new { PriceListCode = "B2C", ProductCode = "NONE", Price = 1m }), "Product not found with Code NONE");
    }

    [Fact]
    public async Task ProducersAreUpsertedByExternalIdWithTheirLines()
    {
        int id = 0;
        // Posting twice with ExternalId ACME keeps one producer; id ends as the producerId
        // returned by the second post.
        foreach (var name in new[] { "Acme", "Acme Ltd" })
        {
            var saved = await api.Post("api/Producers", new { ExternalId = "ACME", Name = name, ProducerLines = new[] { new { ExternalId = "ACME-SPORT", Name = "Sport" } } });
            Assert.True(saved.IsSuccessStatusCode, await saved.Content.ReadAsStringAsync());
            id = (int)(await saved.Content.ReadFromJsonAsync<JsonNode>())["producerId"];
        }
        // The list is searched by id rather than with Assert.Single, so the test does not depend
        // on the list holding only this producer.
        var producer = (await api.Get<JsonArray>("api/Producers")).Single(p => (int)p["producerId"] == id);
        Assert.Equal("Acme Ltd", (string)producer["name"]);
        // Posting the listed JSON back unchanged succeeds and leaves the external id as it was.
        Assert.True((await api.Post("api/Producers", producer)).IsSuccessStatusCode);
        Assert.Equal("ACME", (string)(await api.Get<JsonNode>($"api/Producers/{id}"))["externalId"]);
        // After three posts the producer still has one line, whose code is the line's ExternalId
        // ACME-SPORT.
        var line = Assert.Single((await api.Get<JsonNode>($"api/Producers/{id}"))["producerLines"].AsArray());
        Assert.Equal("ACME-SPORT", (string)line["code"]);

        // A ProducerId that does not exist is refused, not created.
        await Refused(api.Post("api/Producers", new { ProducerId = id + 1, Name = "Nobody" }), "The Producer with the specified ProducerId does not exist");
    }

    [Fact]
    public async Task ProducerLinesAreCreatedUnderAnExistingProducer()
    {
        int producerId;
        using (var uow = api.Open())
        {
            var producer = new Producers(uow) { Code = "BETA", Name = "Beta" };
            uow.CommitChanges();
            producerId = producer.ProducerId;
        }
        await Ok(api.Post("api/ProducerLines", new { Code = "BETA-KIDS", Name = "Kids", ProducerId = producerId }));
        var line = (await api.Get<JsonArray>("api/ProducerLines")).Single(l => (string)l["code"] == "BETA-KIDS");
        Assert.Equal(producerId, (int)line["producerId"]);
        Assert.Equal("Kids", (string)(await api.Get<JsonNode>($"api/ProducerLines/{(int)line["producerLineId"]}"))["name"]);

        await Refused(api.Post("api/ProducerLines", new { Code = "NONE", Name = "None" }), "ProducerId cannot be null.");
    }

    [Fact]
    public async Task ProductAttributesZeroToSixAreUpsertedByCodeAndReadByTheirId()
    {
        // The seven attribute endpoints 0 to 6 share one shape, so one loop covers them all.
        for (int n = 0; n <= 6; n++)
        {
            var url = $"api/ProductAttributes{n}";
            await Ok(api.Post(url, new { ExternalId = $"A{n}", Name = $"Attribute {n}" }));
            var row = Assert.Single(await api.Get<JsonArray>(url));
            // The single-row read takes the external id in a query parameter named after the
            // numeric id; for n = 2 the url is
            // api/ProductAttributes2/productAttribute2Id?productAttribute2Id=A2.
            var one = await api.Get<JsonNode>($"{url}/productAttribute{n}Id?productAttribute{n}Id={(string)row["externalId"]}");
            Assert.Equal($"Attribute {n}", (string)one["name"]);
        }
        // Reposting code A0 renames the existing row instead of adding one.
        await Ok(api.Post("api/ProductAttributes0", new { ExternalId = "A0", Name = "Renamed" }));
        Assert.Equal("Renamed", (string)Assert.Single(await api.Get<JsonArray>("api/ProductAttributes0"))["name"]);

        await Refused(api.CreateClient().GetAsync("api/ProductAttributes4/productAttribute4Id?productAttribute4Id=99"), "No ProductAttribute4 found with this Id");
    }

    [Fact]
    public async Task FamiliesAndSubfamiliesArePostedAndReadTogether()
    {
        // Both posts use family code SHOES, so the second renames it to Footwear, and each carries
        // the nested subfamily BOOTS.
        foreach (var name in new[] { "Shoes", "Footwear" })
            await Ok(api.Post("/PostFamily", new { Code = "SHOES", Name = name, ProductSubfamilies = new[] { new { Code = "BOOTS", Name = "Boots", ExternalFamilyCode = "SHOES" } } }));
        // A subfamily can also be posted alone, joined to its family by ExternalFamilyCode.
        await Ok(api.Post("/PostSubfamily", new { Code = "SANDALS", Name = "Sandals", ExternalFamilyCode = "SHOES" }));

        var family = Assert.Single(await api.Get<JsonArray>("api/ProductFamiliesAndSubFamilies"));
        Assert.Equal("Footwear", (string)family["name"]);
        var one = await api.Get<JsonNode>("api/ProductFamiliesAndSubFamilies/SHOES");
        // The family read by code lists both the nested and the separately posted subfamily, in
        // that order.
        Assert.Equal(new[] { "BOOTS", "SANDALS" }, one["productSubfamilies"].AsArray().Select(s => (string)s["code"]));

        await Refused(api.Post("/PostSubfamily", new { Code = "CAPS", Name = "Caps", ExternalFamilyCode = "HATS" }), "The ProductFamily with the specified ProductFamilyCode does not exist");
    }
}
