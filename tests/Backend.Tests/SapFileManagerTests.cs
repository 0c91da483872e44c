/*
 * Tests the SAPFILEMANAGER connector by writing its fixed-width input files and reading the output
 * files it leaves under data/connectors/SAP. Fixed builds a line from a list of field widths, and
 * Write drops lines into a named folder. The product and delivery-document imports read such files
 * and move them to DONE. Sales fills a day of shop sales straight into the JSON data file. The
 * export tests run the partner's commands, sometimes twice, and compare the written lines with
 * Lines. Each test owns its ConsoleRun, so folders and data never mix between tests.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Console")]
public class SapFileManagerTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets a new run with its own root folder.
    /// </summary>
    readonly ConsoleRun run = new();

    string Folder(string name) => Path.Combine(run.Root, "data", "connectors", "SAP", name);

    /// <summary>A fixed-width line: each field padded to its width (-1: the rest of the line).</summary>
    static string Fixed(int[] widths, params (int at, string value)[] fields) =>
        string.Concat(widths.Select((width, i) => (fields.FirstOrDefault(f => f.at == i).value ?? "").PadRight(Math.Max(width, 0))));

    void Write(string folder, string name, params string[] lines)
    {
        // The folder is created on demand, since a new run may not have it yet.
        Directory.CreateDirectory(Folder(folder));
        File.WriteAllLines(Path.Combine(Folder(folder), name), lines);
    }

    [Fact]
    public void ImportProductsReadsTheS2FilesThroughTheServicesAndMovesThemToDone()
    {
        using (var setup = run.Open())
        {
            // Size class "TG" with sizes "S" and "M" is created first; the style lines below name
            // sizes S and M, and P001 names class TG.
            var tops = new SizeClasses(setup) { Code = "TG", Name = "Tops" };
            new Sizes(setup) { Code = "01", Name = "S", SizeClassId = tops };
            new Sizes(setup) { Code = "02", Name = "M", SizeClassId = tops };
            setup.CommitChanges();
        }
        Write("IN", "S2_PRPCD.txt", "04SHIRTS    Shirts");
        Write("IN", "S2_PROVA.txt", Fixed([3, 20, 10, 30], (2, "RED"), (3, "Red")));
        int[] product = [3, 20, 50, 20, 50, 3, 10, 10, 60, 1, 1, 7, 1, 50, 4, -1];
        // P002 names class "-" and gets no barcode line, and the output reports that it is not
        // imported.
        Write("IN", "S2_PRODO.txt", Fixed(product, (1, "P001"), (2, "Shirt"), (7, "TG")), Fixed(product, (1, "P002"), (2, "Trousers"), (7, "-")));
        Write("IN", "S2_PROPA.txt", Fixed([3, 20, 2, -1], (1, "P001"), (2, "04"), (3, "SHIRTS")));
        int[] style = [3, 20, 10, 5, -1];
        // Two of the three barcode lines are for P001 in size S, so the S style ends up with two
        // barcodes and M with one.
        Write("IN", "S2_PROBA.txt", Fixed(style, (1, "P001"), (2, "RED"), (3, "S"), (4, "8000000000011")), Fixed(style, (1, "P001"), (2, "RED"), (3, "M"), (4, "8000000000028")),
            Fixed(style, (1, "P001"), (2, "RED"), (3, "S"), (4, "8000000000035")));
        // The price is written as "1999" and read back below as 19.99.
        Write("IN", "S2_PROPR.txt", Fixed([3, 20, 8, 10, 5, 1, 4, 3, 8, 2, 12, -1], (1, "P001"), (5, "V"), (10, "1999")));

        var output = run.Run("SAPFILEMANAGER", "IMPORT-PRODUCTS");

        Assert.Contains("The product P002 does not have a barcode and will not be imported", output);
        using var uow = run.Open();
        var shirt = Assert.Single(uow.Query<Products>().ToList());
        Assert.Equal(("P001", "SHIRTS"), (shirt.Code, shirt.ProductSubfamilyId.Code));
        Assert.Equal([("M", "8000000000028"), ("S", "8000000000011 8000000000035")],
            shirt.StylesCollection.Select(s => (s.SizeId.Name, string.Join(" ", s.StyleBarcodesCollection.Select(b => b.Barcode).Order()))).Order());
        Assert.Equal(19.99m, uow.Query<PriceListsDetails>().Single(d => d.ProductId.Code == "P001" && d.PriceListId.Code == "B2C").Price);
        // All six input files leave IN and end up in IN/DONE.
        Assert.Empty(Directory.GetFiles(Folder("IN")));
        Assert.Equal(6, Directory.GetFiles(Path.Combine(Folder("IN"), "DONE")).Length);
    }

    /// <summary>Warehouse 900, shop 002, the transfer cause, product P001; the TAD files of a document from 900 to each store given.</summary>
    void DeliveryDocuments(params string[] stores)
    {
        // The database side: warehouse "900" with its external code, shop "002", the cause whose
        // external code is "TAD-ZT1", and P001 with one style and a barcode.
        using (var uow = run.Open())
        {
            var company = uow.GetObjectByKey<Companies>(1);
            new Stores(uow) { Code = "900", ExternalCode = "0010000900", IsWarehouse = true, CompanyId = company };
            new Stores(uow) { Code = "002", CompanyId = company };
            new Causes(uow) { Name = "Transfer", ExternalCode = "TAD-ZT1" };
            var product = new Products(uow) { ProductId = "0001", Code = "P001", VatId = uow.GetObjectByKey<Vats>(1), UnitOfMeasureId = new UnitsOfMeasure(uow) { Code = "PZ" } };
            new StyleBarcodes(uow) { Barcode = "8000000000011", StyleId = new Styles(uow) { ProductId = product, ColorId = uow.GetObjectByKey<Colors>(1), SizeId = uow.GetObjectByKey<Sizes>(1) } };
            uow.CommitChanges();
        }
        int[] header = [3, 4, 2, 3, 8, 8, 10, 10, 1, 1, 8, 2, 5, 1, 4, 5, 12, 1, 3, 10, 10, 10, 8, 10, 3, 4, 2, 3, 8, 10, 5, 5, 5, 12, 4, 8, 4, 4, 4, 4, 4, 12, 1, 13, 6, 4, 2, 8, 1, 3, 8, 4, 10, 5, 3, 1, 1, 8, 1, 4, 14, 10, 1, 10, 1, 10];
        int[] cost = [3, 4, 2, 3, 8, 5, 5, 8, 12, 12, 50, -1], row = [3, 4, 2, 3, 8, 5, 1, 3, 20, 10, 4, 4, 12, 3, 5, 12, 12, 12, 8, 12, 10, 3, 4, 3, 8, 5, 2, 4, 5, 1, 10, -1];
        // Each store gets one header, one cost line and one row line, all carrying the document
        // number DDT{i} from the store's position.
        Write("TAD", "S2_MVTES.txt", stores.Select((store, i) => Fixed(header, (0, store), (3, "900"), (4, $"DDT{i}"), (5, "20261201"), (6, "ZT1"), (53, "2"))).ToArray());
        Write("TAD", "S2_MVRGQ.txt", stores.Select((store, i) => Fixed(cost, (0, store), (3, "900"), (4, $"DDT{i}"), (5, "1"), (6, "-"), (7, "2000"), (8, "1000"), (9, "900"), (10, "8000000000011"))).ToArray());
        Write("TAD", "S2_MVRIG.txt", stores.Select((store, i) => Fixed(row, (0, store), (3, "900"), (4, $"DDT{i}"), (5, "1"), (8, "P001"))).ToArray());
    }

    [Fact]
    public void ImportDeliveryDocumentsSkipsAnUnknownStoreAndSavesTheOthers()
    {
        // Shop 002 receives two documents; store 777 is not in the database.
        DeliveryDocuments("002", "002", "777");

        var output = run.Run("SAPFILEMANAGER", "IMPORT-DELIVERYDOCUMENTS");

        Assert.Contains("Skipping document for CLOSED STORE 777", output);
        using var check = run.Open();
        var documents = check.Query<DeliveryDocuments>().OrderBy(d => d.DocumentNumber).ToList();
        // Only the two documents for 002 are saved, as DDT0 and DDT1.
        Assert.Equal(["DDT0", "DDT1"], documents.Select(d => d.DocumentNumber));
        var detail = documents[0].DeliveryDocumentDetailsCollection.Single();
        Assert.Equal((2m, 10m, 10.98m, "002", 2), (detail.Quantity, detail.GrossUnitValueVatExcluded, detail.Price, documents[0].DestinationStoreId.Code, documents[0].PackageCount));
        // All three input files move to DONE, including the one that had lines for the skipped
        // store.
        Assert.Equal(3, Directory.GetFiles(Path.Combine(Folder("TAD"), "DONE")).Length);
    }

    /// <summary>
    /// A day of shops 002, 003… in the database file, as the tills send it (the row values with VAT are computed by the
    /// database): in each, two receipts, one paid in cash and one by card, and the day close of cash register 1.
    /// </summary>
    internal static void Sales(ConsoleRun run, int shops = 1)
    {
        var file = Path.Combine(run.Root, "data", "MELRATRA.json");
        var db = JsonNode.Parse(File.ReadAllText(file)).AsObject();
        // A table missing from the file is created as an empty array before the row is added.
        void Add(string table, object row) => (db[table] ??= new JsonArray()).AsArray().Add(JsonSerializer.SerializeToNode(row));
        var (today, user) = (DateTime.Today, "00000000-0000-0000-0000-000000000001");
        Add("UnitsOfMeasure", new { UnitOfMeasureId = 1, Code = "PZ" });
        Add("Products", new { ProductId = "0001", Code = "P001", UnitOfMeasureId = 1 });
        Add("Styles", new { StyleId = 1, ProductId = "0001", ColorId = 1, SizeId = 1 });
        Add("Causes", new { CauseId = 1, ExternalCode = "Z01" });
        Add("PosPaymentTypes", new { PosPaymentTypeId = 1, Code = "CASH", ExternalCode = "100100" });
        Add("PosPaymentTypes", new { PosPaymentTypeId = 2, Code = "CARD", ExternalCode = "100200" });
        // Store ids run from 2 to 1 + shops, so two shops give stores 2 and 3 with codes "002" and
        // "003".
        for (int store = 2; store < 2 + shops; store++)
        {
            var close = Guid.NewGuid();
            Add("Stores", new { StoreId = store, Code = $"00{store}", ExternalCode = $"001000000{store}", CompanyId = 1, CountryId = 1 });
            // Receipt 1 sells one item at 19.99; receipt 2 sells two items at 42.50 for 85. The
            // receipt number is also the payment type, so receipt 1 is paid in cash and receipt 2
            // by card.
            foreach (var (number, value) in new[] { (1, 19.99m), (2, 85m) })
            {
                var receipt = Guid.NewGuid();
                Add("Receipts", new { ReceiptId = receipt, ReceiptNumber = number, StoreId = store, Day = today, CreateTime = today.AddMinutes(number), CashRegister = 1, TransactionSign = 1, StoreDayCloseId = close });
                Add("Movements", new { MovementId = Guid.NewGuid(), ReceiptId = receipt, StoreId = store, CashRegister = 1, CauseId = 1, StyleId = 1, Quantity = number, GrossUnitValueVatIncluded = value / number, NetUnitValueVatIncluded = value / number, NetRowValueVatIncluded = value, VatId = 1, VatRate = 22, CurrencyId = "EUR", CashierUserId = user, ReceiptRowIndex = 1, MovementTime = today.AddMinutes(number) });
                Add("ReceiptPayments", new { ReceiptPaymentId = Guid.NewGuid(), ReceiptId = receipt, PosPaymentTypeId = number, Amount = value });
            }
            Add("StoreDayCloses", new { StoreDayCloseId = close, StoreId = store, Day = today, CashRegister = 1, Notes = "Z-1", UserId = user, CertifyTime = today.AddMinutes(3), ReceivedTime = today.AddMinutes(3) });
        }
        // The whole document is written back, so the run sees the rows when it next loads the
        // file.
        File.WriteAllText(file, db.ToJsonString());
    }

    /// <summary>
    /// Files are read in name order and only lines with the given prefix are kept, so earlier
    /// files' lines come first.
    /// </summary>
    string[] Lines(string folder, string start) => Directory.GetFiles(Folder(folder)).Order().SelectMany(File.ReadAllLines).Where(l => l.StartsWith(start)).ToArray();

    [Fact]
    public void ExportAllWritesEachShopsDaySalesAndRegistrationsOnce()
    {
        Sales(run, shops: 2);

        run.Run("SAPFILEMANAGER", "EXPORT-ALL");
        // The second run must write nothing new; the doubled lists below come from the two shops,
        // not from the two runs.
        run.Run("SAPFILEMANAGER", "EXPORT-ALL");

        Assert.All(Directory.GetFiles(Folder("VEN")), f => Assert.Matches(@"[/\\]VEN\d{14}000[12]00[23]\.txt$", f));
        string[] shops = ["0010000002", "0010000003"], receipts = ["0100001001", "0100002001"];
        var sales = Lines("VEN", "100");
        // Only the first 66 characters are compared. They carry the shop's external code, the
        // product, the quantity and the receipt reference, padded to fixed widths.
        Assert.Equal(shops.SelectMany(shop => receipts.Select(receipt => $"100{shop,-10}2{"P001",-18}{"-/-",-8}{"1",-16}{receipt}")), sales.Select(l => l[..66]).Order());
        Assert.Equal(["1 19.99", "2 85.00", "1 19.99", "2 85.00"], sales.Select(l => l.Substring(84, 13).Trim() + " " + l.Substring(97, 13).Trim()));
        // The takings: 104.99 with VAT in debit, 86.06 revenue and 18.93 VAT in credit; the collections: each payment in debit.
        string[] takings = ["40SS 104.99", "50SH 86.06", "50SH 18.93"], collections = ["50SH 104.99", "40SS 19.99", "40SS 85.00"];
        // The takings come from the day's 19.99 + 85 = 104.99. Net of 22% VAT that is 104.99 /
        // 1.22 ≈ 86.06, and 104.99 − 86.06 = 18.93 is the VAT.
        Assert.Equal([.. takings, .. takings], Lines("COR", "E2FISEG").Select(l => l.Substring(93, 4) + " " + l.Substring(107, 15).Trim()));
        Assert.Equal([.. collections, .. collections], Lines("INC", "E2FISEG").Select(l => l.Substring(93, 4) + " " + l.Substring(107, 15).Trim()));
    }

    [Fact]
    public void ExportVenWritesTheCauseOfADiscountWithoutPromotion()
    {
        Sales(run);
        using (var uow = run.Open())
        {
            // The only movement with quantity 1 belongs to receipt 1, which gets a discount of 2
            // with cause SC10 and no promotion.
            var movement = uow.Query<Movements>().Single(m => m.Quantity == 1);
            new MovementDiscounts(uow) { MovementId = movement, DiscountCauseId = new DiscountCauses(uow) { Code = "SC10", Name = "Staff" }, DiscountValue = 2m };
            uow.CommitChanges();
        }

        run.Run("SAPFILEMANAGER", "EXPORT-VEN");

        // One sales line carries the cause code SC10 and the other is blank.
        Assert.Equal(["", "SC10"], Lines("VEN", "100").Select(l => l.Substring(123, 6).Trim()).Order());
    }

    [Fact]
    public void ExportMovWritesTheDayCloseMovementsOnce()
    {
        Sales(run);

        run.Run("SAPFILEMANAGER", "EXPORT-MOV");
        // The run is repeated to show that a day close already written is not written again.
        run.Run("SAPFILEMANAGER", "EXPORT-MOV");

        var rows = Lines("MOV", "E2");
        // There is one header line and the two movement lines of the day, for quantities 1 and 2.
        Assert.Equal(3, rows.Length);
        Assert.StartsWith("E2MBXYH", rows[0]);
        Assert.All(rows[1..], r => Assert.Matches(@"^E2J3XYI\s+P001\s+PR01\s+Z99\s+0010000002\s+S\s+[12]\s+PZ\s+Z01", r));
    }

    [Fact]
    public void ExportMovWritesEachDocumentOfAStoreInAFileOfItsOwnWithItsMovements()
    {
        DeliveryDocuments("002");
        run.Run("SAPFILEMANAGER", "IMPORT-DELIVERYDOCUMENTS");
        using (var uow = run.Open())
        {
            // The certified inventory of store 900 adds a second document for that store, beside
            // the imported delivery document.
            new Inventories(uow) { InventoryNumber = 1, StoreId = uow.Query<Stores>().Single(s => s.Code == "900"), CertifyTime = DateTime.Now };
            uow.CommitChanges();
        }

        run.Run("SAPFILEMANAGER", "EXPORT-MOV");

        // The two documents of store 900 are written as two files.
        Assert.Equal(2, Directory.GetFiles(Folder("MOV"), "MOV*900.txt").Length);
        Assert.Matches(@"^E2J3XYI\s+P001\s+PR01\s+Z99\s+0010000900\s+S\s+2\s+PZ\s+TAD-ZT1", Assert.Single(Lines("MOV", "E2J3XYI")));
    }
}
