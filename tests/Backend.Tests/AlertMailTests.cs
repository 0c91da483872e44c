/*
 * Points the connector's host at a closed port so its transaction export fails, runs the export
 * twice and reads the mail files: one mail carries the run's subject, both list recipients and the
 * HttpRequestException, and the second run reports the day's mail as already sent.
 */
using Xunit;

namespace Backend.Tests;

/// <summary>The connectors' alert mails, sent with STARTTLS to the stand-in mail server (README: SSL_CERT_FILE).</summary>
[Collection("Console")]
public class AlertMailTests
{
    [Fact]
    public void AFailedExportMailsTheMailingListAtOnceAndNotAgainWithinTheCooldown()
    {
        StandIn.Start();
        var run = new ConsoleRun();
        var subject = "Export failed " + Guid.NewGuid().ToString("N");
        run.SetParameter("Email", subject, "ConnectorExportErrorEmailSubject");
        run.SetParameter("MivavikSalesForceHostName", "127.0.0.1:1"); // nothing listens there: the login fails

        run.Run("MIVAVIKSALESFORCECONNECTOR", "EXPORT-TRANSACTIONS");
        var second = run.Run("MIVAVIKSALESFORCECONNECTOR", "EXPORT-TRANSACTIONS");

        // The GUID in the subject separates this run's mail from older files in the folder, and
        // Assert.Single also proves the second run sent none.
        var mail = Assert.Single(Directory.GetFiles(Path.Combine(Repo.Root, "data", "stand-in", "mail")).Select(File.ReadAllText).Where(m => m.Contains(subject)));
        Assert.Contains($"Subject: SalesForce - {subject}", mail);
        Assert.Contains("To: manager@backend.example, support@backend.example", mail);
        Assert.Contains("Export Receipts Failed System.Net.Http.HttpRequestException", mail);
        Assert.Contains("Email has already been sent today", second);
    }
}
