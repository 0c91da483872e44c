/*
 * Drives the console IMPORT-UPDATECONTACTS run under WEB against StandIn: two enabled GOLD cards
 * are seeded with contacts, StandIn is sent only one of them, and the test checks that the run
 * logs the other card yet still updates the first card's contact.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Console")]
public class WebNetCrmContactsTests
{
    [Fact]
    public async Task AKnownCardUpdatesItsContactAndAnUnknownCardIsLoggedWhileTheRunGoesOn()
    {
        StandIn.Start();
        const string known = "2970000000012", unknown = "2970000000029";
        var run = new ConsoleRun();
        using (var uow = run.Open())
        {
            var gold = new FidelityCardTypes(uow) { Code = "GOLD", Name = "Gold" };
            // Only the known card is posted below, so the unknown card has no record for the run
            // to find.
            foreach (var (card, customer) in new[] { (unknown, "7001"), (known, "7002") })
                new FidelityCards(uow) { CardBarcode = card, IsEnabled = true, FidelityCardTypeId = gold, ContactId = new Contacts(uow) { ExternalCode = customer, FirstName = "Old", LastName = "Name" } };
            uow.CommitChanges();
        }
        using var crm = new HttpClient();
        crm.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes("backend:backend-crm")));
        (await crm.PostAsJsonAsync(StandIn.Url + "/webnet/cards", new { card = known, type = "GOLD", customer = 7002, surname = "Rossi", name = "Anna",
            mail = "anna.rossi@example.com", cellPhonePref = "39", cellPhoneNum = "3331234567", birthDate = "19850314", status = "A" })).EnsureSuccessStatusCode();

        var output = run.Run("WEB", "IMPORT-UPDATECONTACTS");

        Assert.Contains($"No valid card item found for {unknown}", output);
        using var check = run.Open();
        var contact = check.Query<Contacts>().Single(c => c.ExternalCode == "7002");
        // The expected values trace the posted fields: cellPhonePref 39 joined to cellPhoneNum
        // gives +393331234567, birthDate 19850314 becomes the expected birth date, and customer
        // 7002 becomes NumericId.
        Assert.Equal(("Anna", "Rossi", "anna.rossi@example.com", "+393331234567", new DateTime(1985, 3, 14), 7002),
            (contact.FirstName, contact.LastName, contact.Email, contact.Mobile, contact.BirthDate, contact.NumericId));
        // The contact behind the unknown card keeps its seeded first name, so the logged card
        // changed nothing.
        Assert.Equal("Old", check.Query<Contacts>().Single(c => c.ExternalCode == "7001").FirstName);
    }
}
