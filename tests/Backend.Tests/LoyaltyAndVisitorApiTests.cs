/*
 * Drives the backend's HTTP API end to end through the shared ApiFactory. Each test seeds rows
 * straight into the database through a unit of work from api.Open and commits them. It then posts
 * and reads JSON or XML through the API, checking both the stored result and the exact refusal
 * text or status. The static Store helper gives every test its own store, company, country and
 * currency under a code of its own, so filters by store code see only that test's rows. The tests
 * cover store visitor counts, people-counter XML reports, buyer plans and their products, virtual
 * fidelity cards with point redemption, movements and vouchers.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Api")]
public class LoyaltyAndVisitorApiTests : IClassFixture<ApiFactory>
{
    /// <summary>
    /// One ApiFactory instance is shared by every test of the class through IClassFixture, which is
    /// why each test seeds under its own store codes.
    /// </summary>
    readonly ApiFactory api;
    public LoyaltyAndVisitorApiTests(ApiFactory api) { this.api = api; }

    /// <summary>A store with a company, country and currency of its own, all under its code.</summary>
    static Stores Store(UnitOfWork uow, string code)
    {
        // The country's Code and its currency's CurrencyId are both set to the store code, so
        // anything that takes its currency from the store's country reports that code, as the
        // movement test checks with M01.
        var country = new Countries(uow) { Code = code, CodeISO2 = "IT", CurrencyId = new Currencies(uow) { CurrencyId = code } };
        // The company code is "CO" plus the store code, which the buyer plan test sends back as
        // its supplier code (COP01 for store P01).
        return new Stores(uow) { Code = code, CountryId = country, CompanyId = new Companies(uow) { Code = "CO" + code, Name = code, CountryId = country } };
    }

    [Fact]
    public async Task StoreVisitorsAreSavedOncePerStoreDayAndEntranceAndListedByStore()
    {
        // Both stores are committed before posting, since the visitor rows name their store only
        // by StoreCode.
        using (var uow = api.Open()) { Store(uow, "V01"); Store(uow, "V02"); uow.CommitChanges(); }
        var day = new DateTime(2026, 3, 5);
        // The first and third entries share store V01, the day and entrance 1, so they end up as
        // one row whose counts are the later 41 in and 39 out; V02 gets a row of its own.
        var saved = await api.Post("api/StoreVisitors", new[]
        {
            new { StoreCode = "V01", VisitorDate = day, CountIn = 40, CountOut = 38, EntranceNumber = 1 },
            new { StoreCode = "V02", VisitorDate = day, CountIn = 7, CountOut = 7, EntranceNumber = 1 },
            new { StoreCode = "V01", VisitorDate = day, CountIn = 41, CountOut = 39, EntranceNumber = 1 },
        });
        Assert.Equal("Store visitors successfully updated.", await saved.Content.ReadAsStringAsync());

        // Filtering by V01 returns exactly one row, which shows the repeated entry updated the row
        // rather than adding one.
        var row = Assert.Single(await api.Get<JsonArray>("api/StoreVisitors/filter?storeCode=V01"));
        Assert.Equal(41, (int)row["countIn"]);
        Assert.Equal(39, (int)row["countOut"]);

        // An unknown store code is refused with 400 and a message naming the code, even though the
        // entry carries no counts at all.
        var refused = await api.Post("api/StoreVisitors", new[] { new { StoreCode = "NONE", VisitorDate = day } });
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Equal("StoreCode NONE is invalid", await refused.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task PeopleCounterReportIsSummedIntoOneVisitorRow()
    {
        using (var uow = api.Open()) { Store(uow, "B01"); uow.CommitChanges(); }
        // Builds the same people-counter report for any site id, so the known store B01 and the
        // unknown NONE are posted with identical content.
        static StringContent Report(string site) => new($"""
            <Metrics SiteId="{site}" EntranceNumber="2">
              <ReportData Interval="15">
                <Report Date="2026-03-05">
                  <Object Id="0" ObjectType="0" Name="Door">
                    <Count StartTime="09:00:00" EndTime="09:15:00" Enters="5" Exits="3" />
                    <Count StartTime="09:15:00" EndTime="09:30:00" Enters="2" Exits="4" />
                  </Object>
                </Report>
              </ReportData>
            </Metrics>
            """, Encoding.UTF8, "application/xml");

        // Posted as raw application/xml content through a plain client from the factory, not
        // through the JSON helper.
        var posted = await api.CreateClient().PostAsync("api/BrickstreamVisitors", Report("B01"));
        Assert.Equal("XML data successfully processed.", await posted.Content.ReadAsStringAsync());
        // The two 15-minute intervals are summed into one row: 5 + 2 = 7 in and 3 + 4 = 7 out,
        // dated by the report date with the first interval's start time, 09:00.
        var row = Assert.Single(await api.Get<JsonArray>("api/BrickstreamVisitors/filter?storeCode=B01"));
        Assert.Equal(new DateTime(2026, 3, 5, 9, 0, 0), (DateTime)row["visitorDate"]);
        Assert.Equal(7, (int)row["countIn"]);
        Assert.Equal(7, (int)row["countOut"]);

        // An unknown site id fails with 500, unlike the 400 that the JSON visitor endpoint returns
        // for an unknown store.
        var unknownSite = await api.CreateClient().PostAsync("api/BrickstreamVisitors", Report("NONE"));
        Assert.Equal(HttpStatusCode.InternalServerError, unknownSite.StatusCode);
    }

    [Fact]
    public async Task BuyerPlansAndTheirProductsAreCreatedReadAndListed()
    {
        using (var uow = api.Open())
        {
            Store(uow, "P01");
            // Season FW26 is later named by the plan as Season.ExternalId, and product 0001 with
            // code SHIRT is later named by ProductCode.
            new Seasons(uow) { Code = "FW26", Name = "Winter 2026" };
            new Products(uow) { ProductId = "0001", Code = "SHIRT" };
            uow.CommitChanges();
        }
        // The Supplier object repeats the code and name of the company that Store created for P01;
        // SupplierCode is sent here and left out of the second plan below, to show that the two
        // are stored apart.
        var planResponse = await api.Post("api/BuyerPlans", new { Supplier = new { Code = "COP01", Name = "P01", VatNumber = "IT01" }, SupplierCode = "COP01", Name = "Winter buys", Season = new { ExternalId = "FW26" } });
        Assert.True(planResponse.IsSuccessStatusCode, await planResponse.Content.ReadAsStringAsync());
        // The new plan's id is read from the creation response and used in every later URL.
        int planId = (int)(await planResponse.Content.ReadFromJsonAsync<JsonNode>())["buyerPlanId"];

        // Posted under the plan's own route with the product named by code; the color RED is kept
        // as given, while the size code NONE matches no size and reads back as null.
        var first = await api.Post($"api/BuyerPlans/{planId}/products", new { BuyerPlanId = planId, ProductCode = "SHIRT", Code = "S-1", Name = "Shirt", Quantity = 12, Colors = new[] { new { BuyerPlanColorCode = "RED" } }, Sizes = new[] { new { SizeCode = "NONE" } } });
        Assert.True(first.IsSuccessStatusCode, await first.Content.ReadAsStringAsync());
        int productId = (int)(await first.Content.ReadFromJsonAsync<JsonNode>())["buyerPlanProductId"];
        // The second line goes through the flat BuyerPlanProducts route and names its product by
        // ProductId instead of ProductCode.
        var second = await api.Post("api/BuyerPlanProducts", new { BuyerPlanId = planId, ProductId = "0001", Code = "S-2", Name = "Shirt, long sleeves", Quantity = 4 });
        Assert.True(second.IsSuccessStatusCode, await second.Content.ReadAsStringAsync());

        var product = await api.Get<JsonNode>($"api/BuyerPlanProducts/{productId}");
        // Reading the first line back shows that ProductCode SHIRT was resolved to product 0001.
        Assert.Equal("0001", (string)product["productId"]);
        Assert.Equal("RED", (string)product["colors"][0]["buyerPlanColorCode"]);
        Assert.Null((string)product["sizes"][0]["sizeCode"]);
        Assert.Equal(12, (int)(await api.Get<JsonNode>($"api/BuyerPlans/{planId}/products/{productId}"))["quantity"]);
        // Both routes list the same two lines: the query-string filter and the products array
        // inside the plan.
        Assert.Equal(2, (await api.Get<JsonArray>($"api/BuyerPlanProducts?buyerPlanId={planId}")).Count);
        Assert.Equal(2, (await api.Get<JsonNode>($"api/BuyerPlans/{planId}"))["products"].AsArray().Count);
        // Only one plan exists at this point, because the second plan is posted after this check.
        var plan = Assert.Single(await api.Get<JsonArray>("api/BuyerPlans"));
        Assert.Equal("Winter buys", (string)plan["name"]);
        Assert.Equal("COP01", (string)plan["supplier"]["code"]);
        Assert.Equal("COP01", (string)plan["supplierCode"]);
        // Without SupplierCode the plan still keeps its supplier object, and supplierCode reads
        // back as null.
        var noSupplierCode = await api.Post("api/BuyerPlans", new { Supplier = new { Code = "COP01", Name = "P01", VatNumber = "IT01" }, Name = "Summer buys", Season = new { ExternalId = "FW26" } });
        Assert.True(noSupplierCode.IsSuccessStatusCode, await noSupplierCode.Content.ReadAsStringAsync());
        var readBack = await api.Get<JsonNode>($"api/BuyerPlans/{(int)(await noSupplierCode.Content.ReadFromJsonAsync<JsonNode>())["buyerPlanId"]}");
        Assert.Equal("COP01", (string)readBack["supplier"]["code"]);
        Assert.Null((string)readBack["supplierCode"]);

        var noCode = await api.Post("api/BuyerPlanProducts", new { BuyerPlanId = planId, ProductCode = "SHIRT", Name = "Shirt" });
        Assert.Equal("Code is mandatory", await noCode.Content.ReadAsStringAsync());
        // An unknown line id gives 400 with a message, not 404.
        var missing = await api.CreateClient().GetAsync("api/BuyerPlanProducts/999");
        Assert.Equal(HttpStatusCode.BadRequest, missing.StatusCode);
        Assert.Equal("BuyerPlanProduct not found", await missing.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task VirtualFidelityCardGathersPointsThatRedeemToAVoucher()
    {
        // The seeded keys are copied out of the unit of work so they can still be used after it is
        // disposed.
        int storeId, cardTypeId;
        Guid contactId;
        using (var uow = api.Open())
        {
            var store = Store(uow, "F01");
            new SecuritySystemUser(uow) { UserName = "Admin" };
            new StoreSetup(uow) { ParameterName = "FormatFidelityCardPointsWithDecimals", ParameterValue = "false" };
            var redemption = new FidelityRedemptionTypes(uow);
            // The single rule turns 100 points into a redemption value of 10, which becomes the
            // voucher's DiscountValue below.
            new FidelityRedemptionRules(uow) { FidelityRedemptionTypeId = redemption, RequiredPoints = 100, RedemptionValue = 10 };
            // Prefix 20 starts every barcode this type issues, and the points window from 2020 to
            // 2100 takes in the receipts dated 2026.
            var cardType = new FidelityCardTypes(uow)
            {
                Name = "Gold", Prefix = "20", FidelityRedemptionTypeId = redemption, PointsStartDate = new DateTime(2020, 1, 1), PointsEndDate = new DateTime(2100, 1, 1),
                VoucherGeneratorId = new VoucherGenerators(uow) { Code = "FID", Name = "Fidelity voucher", ValidityDays = 30 },
            };
            var contact = new Contacts(uow) { FirstName = "Ada" };
            uow.CommitChanges();
            (storeId, cardTypeId, contactId) = (store.StoreId, cardType.FidelityCardTypeId, contact.ContactId);
        }
        // The card is created for the contact at the seeded store; its barcode is the key for
        // every later call.
        var created = await api.Post("api/FidelityCards/CreateVirtualFidelityCard", new { ContactId = contactId, FidelityCardTypeId = cardTypeId, ActivationStoreId = storeId });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        string barcode = (string)(await created.Content.ReadFromJsonAsync<JsonNode>())["cardBarcode"];
        // The barcode is the prefix 20 followed by eleven digits, thirteen characters in all.
        Assert.Matches("^20[0-9]{11}$", barcode);

        using (var uow = api.Open())
        {
            var store = uow.GetObjectByKey<Stores>(storeId);
            var contact = uow.GetObjectByKey<Contacts>(contactId);
            // Three receipts make up the points history: 150 gained on a sale counts +150, 20
            // gained on a return (sign -1) counts -20, and 10 used counts -10.
            foreach (var (gained, sign, used) in new[] { (150, 1, 0), (20, -1, 0), (0, 1, 10) })
                new Receipts(uow) { StoreId = store, ContactId = contact, FidelityCardId = contactId, Day = new DateTime(2026, 3, 5), GainedPoints = gained, TransactionSign = sign, UsedPoints = used };
            uow.CommitChanges();
        }
        Assert.True((bool)(await api.Get<JsonNode>($"api/FidelityCards/fidelityCardId?fidelityCardId={barcode}"))["isEnabled"]);
        Assert.Contains(await api.Get<JsonArray>("api/FidelityCards/filter"), c => (string)c["cardBarcode"] == barcode);
        // Sorting the points keeps the check independent of the order in which the API lists
        // transactions.
        var points = (await api.Get<JsonArray>($"api/FidelityCards/GetTransactions/{barcode}")).Select(t => (int)t["points"]);
        Assert.Equal(new[] { -20, -10, 150 }, points.Order());

        // The balance is 150 - 20 - 10 = 120; redeeming 100 leaves 20 and, by the single rule,
        // yields a voucher worth 10.
        var redeemed = await api.Post($"api/FidelityCards/RedeemPointsToVoucher?cardBarcode={barcode}&fidelityPoints=100&storeId={storeId}", null);
        var result = await redeemed.Content.ReadFromJsonAsync<JsonNode>();
        Assert.True(redeemed.IsSuccessStatusCode, result.ToJsonString());
        Assert.Equal(120, (int)result["oldBalance"]);
        Assert.Equal(20, (int)result["newBalance"]);
        using (var uow = api.Open())
            Assert.Equal(10, uow.GetObjectByKey<Vouchers>((string)result["generatedVoucherCode"]).DiscountValue);

        // A second redemption of 100 against the remaining 20 is refused with 400, and the error
        // description reports the available balance.
        var again = await api.Post($"api/FidelityCards/RedeemPointsToVoucher?cardBarcode={barcode}&fidelityPoints=100&storeId={storeId}", null);
        Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
        Assert.Equal("Insufficient Balance to redeem. Available Points Balance=20", (string)(await again.Content.ReadFromJsonAsync<JsonNode>())["errorDescription"]);
        // Creating a second card for the same contact returns an error description instead of a
        // card.
        var secondCard = await api.Post("api/FidelityCards/CreateVirtualFidelityCard", new { ContactId = contactId, FidelityCardTypeId = cardTypeId, ActivationStoreId = storeId });
        Assert.Equal("The Contact already has a Fidelity Card", (string)(await secondCard.Content.ReadFromJsonAsync<JsonNode>())["errorDescription"]);
    }

    [Fact]
    public async Task MovementIsSavedAndUpdatedByItsExternalIdOnTheSameDay()
    {
        using (var uow = api.Open())
        {
            Store(uow, "M01");
            // The enabled barcode is tied to style ST1 and the cause is found by ExternalCode TRF;
            // the movement names both by those codes.
            new StyleBarcodes(uow) { Barcode = "8000000000017", IsEnabled = true, StyleId = new Styles(uow) { Code = "ST1" } };
            new Causes(uow) { ExternalCode = "TRF", Name = "Transfer" };
            uow.CommitChanges();
        }
        // Every post shares ExternalId EXT-1 and the same CreateTime, so only the quantity or the
        // barcode changes between calls.
        object Movement(decimal quantity, string barcode = "8000000000017") => new
        {
            StoreCode = "M01", Barcode = barcode, CauseCode = "TRF", ExternalId = "EXT-1", CreateTime = new DateTime(2026, 3, 5, 10, 0, 0), Quantity = quantity,
        };
        // Posting twice with the same ExternalId on the same day updates the one movement instead
        // of adding a second.
        foreach (var quantity in new[] { 3m, 5m })
        {
            var saved = await api.Post("api/Movements", Movement(quantity));
            Assert.True(saved.IsSuccessStatusCode, await saved.Content.ReadAsStringAsync());
        }
        using (var uow = api.Open())
        {
            // The ExternalId is stored in Notes, which is how the movement is found; quantity 5
            // shows the second post won, and currency M01 comes from the store's country.
            var movement = Assert.Single(uow.Query<Movements>().Where(m => m.Notes == "EXT-1"));
            Assert.Equal(5m, movement.Quantity);
            Assert.Equal("ST1", movement.StyleId.Code);
            Assert.Equal("TRF", movement.CauseId.ExternalCode);
            Assert.Equal("M01", movement.CurrencyId.CurrencyId);
        }

        // An unknown barcode is refused with 400 and a message quoting it.
        var refused = await api.Post("api/Movements", Movement(1, "0000"));
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Equal("movementDto.Barcode: '0000' not found in IPOS!", await refused.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task VouchersAreReadByCodeByExpiryAndStoreAndByContact()
    {
        Guid contactId;
        using (var uow = api.Open())
        {
            var store = Store(uow, "W01");
            var generator = new VoucherGenerators(uow) { Code = "GFT", Name = "Gift" };
            var contact = new Contacts(uow) { FirstName = "Bea" };
            // The contact's id is read after this commit and stored on each voucher as a plain
            // Guid.
            uow.CommitChanges();
            contactId = contact.ContactId;
            // Two vouchers for the same contact and store expire at the end of March and at the
            // end of December.
            foreach (var (code, expires) in new[] { ("V-MAR", new DateTime(2026, 3, 31)), ("V-DEC", new DateTime(2026, 12, 31)) })
                new Vouchers(uow) { VoucherCode = code, VoucherGeneratorId = generator, StoreId = store, CurrencyId = store.CountryId.CurrencyId, DiscountValue = 25, ContactId = contactId, ExpireDate = expires };
            uow.CommitChanges();
        }
        var voucher = await api.Get<JsonNode>("api/Vouchers/V-MAR");
        Assert.Equal("GFT", (string)voucher["voucherGeneratorCode"]);
        Assert.Equal(25, (int)voucher["discountValue"]);
        // Only V-MAR expires between January and June, so the date and store filter returns it
        // alone.
        var firstHalf = await api.Get<JsonArray>("api/Vouchers/filter?fromDate=2026-01-01&toDate=2026-06-30&storeCode=W01");
        Assert.Equal("V-MAR", (string)Assert.Single(firstHalf)["voucherCode"]);
        // Filtering by contact returns both vouchers, whatever their expiry date.
        Assert.Equal(2, (await api.Get<JsonArray>($"api/Vouchers/filter/{contactId}")).Count);

        // A contact id with no vouchers gives 404 with a message naming it.
        var unknownContact = await api.CreateClient().GetAsync($"api/Vouchers/filter/{Guid.Empty}");
        Assert.Equal(HttpStatusCode.NotFound, unknownContact.StatusCode);
        Assert.Equal($"No Vouchers found for ContactId {Guid.Empty}", await unknownContact.Content.ReadAsStringAsync());
    }
}
