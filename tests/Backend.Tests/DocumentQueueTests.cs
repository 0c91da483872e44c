/*
 * Drives DocumentServices' queue against a fresh database: keys are added under a document type
 * and a target, listed per target, marked failed, and removed with or without an export record.
 */
using CyreFen.ConnectorsServices;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Console")]
public class DocumentQueueTests
{
    [Fact]
    public void QueuedDocumentsWaitUntilRemovedAndCountTheirFailures()
    {
        using var uow = TestDatabase.Open(TestDatabase.NewConnectionString());
        var documents = new DocumentServices(uow);
        Guid first = Guid.NewGuid(), second = Guid.NewGuid();
        documents.QueueAdd("Receipts", first, "SalesForce");
        // Adding the same key twice leaves a single entry, so the list holds each key once, in the
        // order added, and the other target sees none.
        documents.QueueAdd("Receipts", first, "SalesForce");
        documents.QueueAdd("Receipts", second, "SalesForce");
        Assert.Equal([first.ToString(), second.ToString()], documents.QueueGet("Receipts", "SalesForce").Select(e => e.InternalKey));
        Assert.Empty(documents.QueueGet("Receipts", "Shopify"));

        documents.QueueMarkFailed("Receipts", first.ToString(), "timeout", "SalesForce");
        // Each failure raises RetryCount by one and Notes keeps only the latest reason, so two
        // calls give (2, "refused").
        documents.QueueMarkFailed("Receipts", first.ToString(), "refused", "SalesForce");
        var failed = documents.QueueGet("Receipts", "SalesForce").First();
        Assert.Equal((2, "refused"), (failed.RetryCount, failed.Notes));

        documents.QueueRemove("Receipts", first.ToString(), "SalesForce");
        // Only the removal that passes an export key stores ExportData, which is why exactly one
        // row with SF-1 exists afterwards.
        documents.QueueRemove("Receipts", second.ToString(), "SalesForce", "SF-1", "sent", true);
        Assert.Empty(documents.QueueGet("Receipts", "SalesForce"));
        Assert.Equal("SF-1", Assert.Single(uow.Query<ExportData>().ToList()).ExportKey);
    }
}
