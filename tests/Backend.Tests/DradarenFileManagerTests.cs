/*
 * Runs the DRADARENFILEMANAGER EXPORT command over the sales seeded by SapFileManagerTests.Sales
 * and checks the CSV it writes to the connectors OUT folder and copies unchanged to OUT_SAVE.
 */
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

[Collection("Console")]
public class DradarenFileManagerTests
{
    [Fact]
    public void ExportToHeadquartersWritesTheClosedDaysReceiptsOnceIntoTheExportAndSaveFolders()
    {
        var run = new ConsoleRun();
        SapFileManagerTests.Sales(run);

        run.Run("DRADARENFILEMANAGER", "EXPORT");
        // The second run must find nothing new, so the single-file assertion fails if the receipts
        // are exported twice.
        run.Run("DRADARENFILEMANAGER", "EXPORT");

        var folder = Path.Combine(run.Root, "data", "connectors");
        var file = Assert.Single(Directory.GetFiles(Path.Combine(folder, "OUT")));
        Assert.Matches($@"[/\\]E030_corrispettivi__{DateTime.Today:yyyyMMdd}_\d\d_\d\d_\d{{5}}\.csv$", file);
        Assert.Equal(File.ReadAllLines(file), File.ReadAllLines(Path.Combine(folder, "OUT_SAVE", Path.GetFileName(file))));
        // Both expected lines share this prefix, which is built from today's date, and Order()
        // makes the comparison independent of row order.
        var day = $"1;{DateTime.Today:dd/MM/yyyy};0010000002;;;;;1{DateTime.Today:yyMMdd}100000029;P001";
        Assert.Equal([$"{day};1;2;19.99;0;16.39;0;16.39;1;;;", $"{day};2;2;85.0;0;69.67;0;69.67;1;;;"], File.ReadAllLines(file).Order());
    }

    [Fact]
    public void ExportToHeadquartersWritesReceiptsThatHaveNoPayments()
    {
        var run = new ConsoleRun();
        SapFileManagerTests.Sales(run);
        var data = Path.Combine(run.Root, "data", "MELRATRA.json");
        var db = JsonNode.Parse(File.ReadAllText(data)).AsObject();
        // Dropping the whole ReceiptPayments table checks that receipts without payments are still
        // exported, one line each.
        db.Remove("ReceiptPayments");
        File.WriteAllText(data, db.ToJsonString());

        run.Run("DRADARENFILEMANAGER", "EXPORT");

        var file = Assert.Single(Directory.GetFiles(Path.Combine(run.Root, "data", "connectors", "OUT")));
        Assert.Equal(2, File.ReadAllLines(file).Length);
    }
}
