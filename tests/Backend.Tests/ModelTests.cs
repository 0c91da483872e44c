/*
 * Tests the XPO model classes directly against a test database, with no API or console in between.
 * The tests cover associations read back across units of work, the net unit cost derived from cost
 * and discounts, validation of buyer plan product generation, and the B2C price lookup through the
 * static Products.B2CPriceList.
 */
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

// Products.B2CPriceList is process-wide, and the connectors set it too: these tests run apart from theirs.
[Collection("Console")]
public class ModelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own connection string from
    /// TestDatabase.
    /// </summary>
    readonly string db = TestDatabase.NewConnectionString();

    [Fact]
    public void RowWrittenByOneUnitOfWorkIsReadBackWithItsAssociationsByAnother()
    {
        using (var uow = TestDatabase.Open(db))
        {
            var italy = new Countries(uow) { Code = "IT", CodeISO2 = "IT" };
            new Stores(uow) { Code = "S01", Name = "Milano", CountryId = italy };
            new Promotions(uow) { Code = "P1", ContactClusterId = new ContactClusters(uow) { Code = "VIP" } };
            uow.CommitChanges();
        }
        using (var uow = TestDatabase.Open(db))
        {
            var store = uow.Query<Stores>().Single(s => s.Code == "S01");
            Assert.Equal("IT", store.CountryId.CodeISO2);
            // The collection from country back to stores holds the very object the query returned.
            Assert.Same(store, Assert.Single(store.CountryId.StoresCollection));
            Assert.Equal("P1", Assert.Single(uow.Query<ContactClusters>().Single().PromotionsCollection).Code);
        }
    }

    [Fact]
    public void NetUnitCostFollowsCostAndBothDiscountsButIsNotRecomputedOnLoad()
    {
        int id;
        using (var uow = TestDatabase.Open(db))
        {
            // 100 less 10% is 90, and 90 less 50% is 45; the value is computed on the object
            // before any commit.
            var line = new BuyerPlanProducts(uow) { UnitCostVatExcluded = 100m, DiscountPercent1 = 0.1m, DiscountPercent2 = 0.5m };
            Assert.Equal(45m, line.NetUnitCostVatExluded);
            // Overriding the derived value and reading it back from a new unit of work shows the
            // stored 40 is kept, not recomputed to 45.
            line.NetUnitCostVatExluded = 40m;
            uow.CommitChanges();
            id = line.BuyerPlanProductId;
        }
        using (var uow = TestDatabase.Open(db))
            Assert.Equal(40m, uow.GetObjectByKey<BuyerPlanProducts>(id).NetUnitCostVatExluded);
    }

    [Fact]
    public void ProductGenerationIsRefusedWithoutSeasonOrWithABarcodeThatExists()
    {
        using var uow = TestDatabase.Open(db);
        var plan = new BuyerPlans(uow);
        var line = new BuyerPlanProducts(uow) { BuyerPlanId = plan, Code = "P1", Name = "Shirt" };
        // Validation stops first at the missing season on the plan.
        Assert.Equal("Season is mandatory.", Assert.Throws<Exception>(line.ValidateWithException).Message);

        // Season, subfamily, size class, VAT and the B2C and ACQ lists are supplied so that
        // validation reaches the barcode check.
        plan.SeasonId = new Seasons(uow);
        line.ProductSubfamilyId = new ProductSubfamilies(uow);
        line.SizeClassId = new SizeClasses(uow);
        line.VatId = new Vats(uow);
        new PriceLists(uow) { Code = "B2C" };
        new PriceLists(uow) { Code = "ACQ" };
        new StyleBarcodes(uow) { Barcode = "8000000000001" };
        // The existing barcode is committed before the new style claims the same barcode.
        uow.CommitChanges();
        new BuyerPlanStyles(uow) { BuyerPlanProductId = line, Barcode = "8000000000001" };
        Assert.Equal("Barcode 8000000000001 already exists", Assert.Throws<Exception>(line.ValidateWithException).Message);
    }

    [Fact]
    public void B2CPriceNeedsTheStoreListAndReadsTheProductsRoundedPrice()
    {
        using var uow = TestDatabase.Open(db);
        var product = new Products(uow) { ProductId = "0001", Code = "P1" };
        var list = new PriceLists(uow) { Code = "B2C" };
        new PriceListsDetails(uow) { PriceListId = list, ProductId = product, Price = 10.125m };
        var storeList = new B2CPriceLists(uow) { PriceListId = list };
        uow.CommitChanges();

        // With no store list set, reading B2CPrice throws.
        Products.B2CPriceList = null;
        Assert.Equal("Listino B2C non associato al negozio!", Assert.Throws<Exception>(() => product.B2CPrice).Message);
        Products.B2CPriceList = storeList;
        // The list price 10.125 reads back rounded to 10.13.
        Assert.Equal(10.13m, product.B2CPrice);
        // Reset so that later tests in the process start with no list set.
        Products.B2CPriceList = null;
    }
}
