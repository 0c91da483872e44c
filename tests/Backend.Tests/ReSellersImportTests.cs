/*
 * Starts a second copy of the Web API on a fixed local port over a database of its own and posts a
 * product family, products, a price and a delivery document to it. It then runs the console
 * operation RESALLE IMPORT-ALL on a separate database whose reSellerUrlAddress points at that API,
 * and checks that every posted item arrived. Both databases get the warehouse store "WH" first,
 * because the delivery documents name it as their source. A second round of posts and a second
 * import on the same run check that later changes reach the next run. Each import is preceded by a
 * one-second wait.
 */
using DevExpress.Xpo;
using Microsoft.AspNetCore.Hosting;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>
/// Tests in the same xUnit collection never run in parallel with each other, so this test does not
/// overlap the other console tests.
/// </summary>
[Collection("Console")]
public class ReSellersImportTests
{
    /// <summary>The other back end: the Web API's own start on a real port, over a database of its own.</summary>
    class OtherBackEnd(string connectionString) : ApiFactory
    {
        protected override void ConfigureWebHost(IWebHostBuilder builder) =>
            builder.UseSetting("ConnectionStrings:MELRATRAConnectionString", connectionString);
    }

    static void AddWarehouse(ConsoleRun database)
    {
        using var uow = database.Open();
        new Stores(uow) { Code = "WH", Name = "Warehouse", IsWarehouse = true, CompanyId = uow.GetObjectByKey<Companies>(1) };
        uow.CommitChanges();
    }

    [Fact]
    public async Task ProductsPricesAndADeliveryDocumentArriveFromTheOtherBackEnd()
    {
        var other = new ConsoleRun();
        AddWarehouse(other);
        // The database is prepared before the server starts on it, and the unit of work in
        // AddWarehouse is already disposed by then.
        using var api = new OtherBackEnd(other.ConnectionString);
        // The port given here must match the one in reSellerUrlAddress below, or the import would
        // reach no server.
        api.UseKestrel(5200);
        api.StartServer();
        // Asserts that each post succeeded, with the url as the message, so a failure names the
        // endpoint that refused it.
        async Task Post(string url, object body) => Assert.True((await api.Post(url, body)).IsSuccessStatusCode, url);
        // The family and its BOOTS subfamily go first, as every product below names that subfamily
        // by code.
        await Post("/PostFamily", new { Code = "SHOES", Name = "Shoes", ProductSubfamilies = new[] { new { Code = "BOOTS", Name = "Boots" } } });
        await Post("api/Products", new { Code = "BOOT1", Name = "Hiking boot", SubfamilyCode = "BOOTS", Barcodes = new[] { new { Barcode = "8001234567897", IsDefault = true } } });
        await Post("api/Products", new { Code = "BOOT2", Name = "City boot", SubfamilyCode = "BOOTS", Barcodes = new[] { new { Barcode = "8001234567880", IsDefault = true } } });
        // The same style, with external id S1, is given to two products. After BOOT4 takes it,
        // BOOT3 is still expected among the imported products.
        var style = new[] { new { ExternalId = "S1", ColorCode = "-", SizeCode = "-" } };
        await Post("api/Products", new { Code = "BOOT3", Name = "Old boot", SubfamilyCode = "BOOTS", SizeClassCode = "-", Styles = style });
        await Post("api/Products", new { Code = "BOOT4", Name = "New boot", SubfamilyCode = "BOOTS", SizeClassCode = "-", Styles = style }); // takes S1: BOOT3 has no style left
        await Post("api/PriceListDetails", new { PriceListCode = "B2C", ProductCode = "BOOT2", Price = 79.90m });
        await Post("api/DeliveryDocuments", new[] { new { DocumentNumber = "D-1", DocumentDate = new DateTime(2026, 3, 5), SourceStoreCode = "WH", DestinationStoreCode = "001",
            DeliveryDocumentDetails = new[] { new { Barcode = "8001234567897", Quantity = 4m, GrossUnitValueVatExcluded = 50m } } } });
        await Task.Delay(1000); // the run asks for what changed up to the current second

        // The importing side, with its own database; nothing is copied between the two except
        // through the API.
        var run = new ConsoleRun();
        AddWarehouse(run);
        run.SetParameter("reSellerUrlAddress", "http://127.0.0.1:5200/api/");
        run.Run("RESALLE", "IMPORT-ALL");

        using var uow = run.Open();
        // The rows are ordered by Code so each tuple in the expected list lines up with its own
        // product: BOOT1 with 0001 through BOOT4 with 0004.
        var products = uow.Query<Products>().Where(p => p.ProductSubfamilyId.Code == "BOOTS").OrderBy(p => p.Code).ToList();
        Assert.Equal(new[] { ("BOOT1", "Hiking boot", "0001"), ("BOOT2", "City boot", "0002"), ("BOOT3", "Old boot", "0003"), ("BOOT4", "New boot", "0004") },
            products.Select(p => (p.Code, p.Name, p.ExternalCode)));
        // products[1] is BOOT2 after ordering by code. Its one style must carry the one barcode
        // posted for it.
        Assert.Equal("8001234567880", products[1].StylesCollection.Single().StyleBarcodesCollection.Single().Barcode);
        var price = uow.Query<PriceListsDetails>().Single(d => d.PriceListId.Code == "B2C");
        Assert.Equal(("BOOT2", 79.90m), (price.ProductId.Code, price.Price));
        var document = uow.Query<DeliveryDocuments>().Single();
        // DocumentDate lands in DepartDate, the source store in StoreId and the destination in
        // DestinationStoreId.
        Assert.Equal(("D-1", "WH", "001", new DateTime(2026, 3, 5)), (document.DocumentNumber, document.StoreId.Code, document.DestinationStoreId.Code, document.DepartDate));
        var line = document.DeliveryDocumentDetailsCollection.Single();
        Assert.Equal(("BOOT1", 4m), (line.StyleId.ProductId.Code, line.Quantity));

        // Changes within the same minute reach the next run.
        await Post("api/Products", new { Code = "BOOT1", Name = "Hiking boot 2", SubfamilyCode = "BOOTS" });
        await Post("api/PriceListDetails", new { PriceListCode = "B2C", ProductCode = "BOOT2", Price = 69.90m });
        // D-2 is posted without a DocumentDate and must still be imported next to D-1.
        await Post("api/DeliveryDocuments", new[] { new { DocumentNumber = "D-2", SourceStoreCode = "WH", DestinationStoreCode = "001",
            DeliveryDocumentDetails = new[] { new { Barcode = "8001234567897", Quantity = 2m, GrossUnitValueVatExcluded = 50m } } } });
        await Task.Delay(1000);
        // Reusing the same run object imports into the same database as the first run, so this
        // checks incremental updates, not a fresh copy.
        run.Run("RESALLE", "IMPORT-ALL");
        using var after = run.Open();
        Assert.Equal(("Hiking boot 2", 69.90m), (after.Query<Products>().Single(p => p.Code == "BOOT1").Name, after.Query<PriceListsDetails>().Single(d => d.PriceListId.Code == "B2C").Price));
        Assert.Equal(new[] { "D-1", "D-2" }, after.Query<DeliveryDocuments>().Select(d => d.DocumentNumber).OrderBy(n => n).ToList());
    }
}
