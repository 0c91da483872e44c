/*
 * Tests the PBLSF Salesforce connector against the org served by StandIn, which the tests read and
 * fill themselves through the Salesforce REST API. A lazily obtained bearer token backs every
 * request. Soql reads records and Upsert writes them through the composite endpoint. Prepare
 * commits the rows a test needs into a fresh console run and records the start time. After the
 * connector's run, each test queries the org and checks the partner's integration timestamp
 * against that start. The org is shared by all tests, so each test makes its codes unique with a
 * piece of a new Guid.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using DevExpress.Xpo;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

/// <summary>The Salesforce connector (partner PBLSF) against the stand-in's org, which the tests read and fill through
/// its REST API, as the connector's settings log in.</summary>
[Collection("Console")]
public class SalesforceTests
{
    /// <summary>
    /// A single HttpClient serves every request of every test.
    /// </summary>
    static readonly HttpClient http = new();
    /// <summary>
    /// The first use starts StandIn and logs in with the password grant; later uses get the same
    /// token. The calls block on .Result because Lazy takes a synchronous factory.
    /// </summary>
    static readonly Lazy<string> token = new(() =>
    {
        StandIn.Start();
        var login = http.PostAsync(StandIn.Url + "/salesforce/services/oauth2/token?grant_type=password&client_id=backend&client_secret=backend-secret&username=backend@example.com&password=backendtoken", null).Result;
        return login.Content.ReadFromJsonAsync<JsonObject>().Result["access_token"].ToString();
    });

    /// <summary>
    /// Every data path is placed under version v58.0 and carries the token as a Bearer header.
    /// </summary>
    static HttpRequestMessage Request(HttpMethod method, string path) =>
        new(method, StandIn.Url + "/salesforce/services/data/v58.0" + path) { Headers = { Authorization = new AuthenticationHeaderValue("Bearer", token.Value) } };

    /// <summary>
    /// The query text is escaped into the URL, and only the "records" array of the reply is
    /// returned, one JsonObject per record.
    /// </summary>
    internal static List<JsonObject> Soql(string soql) =>
        http.Send(Request(HttpMethod.Get, "/query/?q=" + Uri.EscapeDataString(soql))).Content.ReadFromJsonAsync<JsonObject>().Result["records"].AsArray().Select(r => r.AsObject()).ToList();

    /// <summary>Upserts records of that type into the org by the external-id field; returns their Ids.</summary>
    internal static List<string> Upsert(string type, string field, params object[] records)
    {
        // A PATCH to the composite sobjects endpoint for a type and field upserts records by that
        // external-id field.
        var request = Request(HttpMethod.Patch, $"/composite/sobjects/{type}/{field}");
        // The composite endpoint needs each record to name its type in "attributes", so that node
        // is added to every serialised object.
        var typed = records.Select(r => { var o = JsonSerializer.SerializeToNode(r).AsObject(); o["attributes"] = new JsonObject { ["type"] = type }; return o; });
        // With allOrNone set, one rejected record makes the org reject the whole batch.
        request.Content = JsonContent.Create(new { allOrNone = true, records = typed });
        // The ids come back in the order of the records given, so callers can index them;
        // Upsert(...)[0] is the first record's Id.
        return http.Send(request).Content.ReadFromJsonAsync<JsonArray>().Result.Select(r => r["id"].ToString()).ToList();
    }

    internal static DateTime? Timestamp(ConsoleRun run, string partner, string entity)
    {
        using var uow = run.Open();
        // This yields null when the partner has no timestamp row for the entity yet, which is how
        // a step that never completed shows up.
        return uow.Query<IntegrationTimestamps>().FirstOrDefault(t => t.Partner == partner && t.EntityName == entity)?.Timestamp;
    }

    internal static (ConsoleRun run, DateTime start) Prepare(Action<UnitOfWork> rows)
    {
        var run = new ConsoleRun();
        using (var uow = run.Open())
        {
            // The rows are committed before the run starts, since the connector reads them from
            // the database.
            rows(uow);
            uow.CommitChanges();
        }
        // Reading the token here starts StandIn and logs in before start is taken, so the login
        // time falls outside the measured window.
        _ = token.Value;
        // Start is taken after setup, so a timestamp at or after it can only have been set by the
        // run.
        return (run, DateTime.Now);
    }

    internal static Contacts Contact(UnitOfWork uow, string first, string last) =>
        new(uow) { FirstName = first, LastName = last, CountryId = uow.Query<Countries>().Single(), LastUpdateTime = DateTime.Now };

    /// <summary>The row, committed so that it has its key.</summary>
    internal static T Saved<T>(UnitOfWork uow, T row)
    {
        // CommitChanges saves everything pending in the unit of work, not only this row.
        uow.CommitChanges();
        return row;
    }

    [Fact]
    public void ExportStoresSendsEveryStoreAndMovesItsTimestamp()
    {
        // The code is unique per run because the org keeps records from earlier tests.
        var code = "S" + Guid.NewGuid().ToString("N")[..6];
        var (run, start) = Prepare(uow => new Stores(uow) { Code = code, Name = "Shop " + code, CompanyId = uow.Query<Companies>().Single(), City = "Torino" });

        run.Run("PBLSF", "EXPORT-STORES");

        var store = Assert.Single(Soql($"Select XCC_StoreId__c,Name,XCC_City__c From Store__c where XCC_Code__c='{code}'"));
        Assert.Equal(("Shop " + code, "Torino"), (store["Name"].ToString(), store["XCC_City__c"].ToString()));
        // Store "001", which the console run already holds, is sent along with the new one.
        Assert.Equal("Store 001", Assert.Single(Soql("Select Name From Store__c where XCC_Code__c='001'"))["Name"].ToString());
        Assert.True(Timestamp(run, "PBLSF", "StoresOut") >= start);
    }

    [Fact]
    public void ExportProductsSendsFamiliesSubfamiliesAndChangedProducts()
    {
        var code = "P" + Guid.NewGuid().ToString("N")[..6];
        var (run, start) = Prepare(uow =>
        {
            var family = new ProductFamilies(uow) { Code = code, Name = "Frames", IsEnabled = true };
            var subfamily = new ProductSubfamilies(uow) { Code = code, Name = "Metal", ProductFamilyId = family, IsEnabled = true };
            new Products(uow) { ProductId = "0001", Code = code, Name = "Round", ProductSubfamilyId = subfamily, VatId = uow.Query<Vats>().Single() };
            // This product has an empty name; the check below expects "-" in the org instead.
            new Products(uow) { ProductId = "0002", Code = code + "B", Name = "", ProductSubfamilyId = subfamily, VatId = uow.Query<Vats>().Single() };
        });

        run.Run("PBLSF", "EXPORT-PRODUCTS");

        var family = Assert.Single(Soql($"Select XCC_ProductFamilyId__c From Categoria_Merceologica__c where XCC_Code__c='{code}'"))["XCC_ProductFamilyId__c"].ToString();
        Assert.Equal(family, Assert.Single(Soql($"Select XCC_ProductFamilyId__c From SottoCategoria_Merceologica__c where XCC_SubFamCode__c='{code}'"))["XCC_ProductFamilyId__c"].ToString());
        Assert.Equal("Round", Assert.Single(Soql($"Select Name From Product2 where XCC_ProdCode__c='{code}'"))["Name"].ToString());
        // The empty name arrives as "-".
        Assert.Equal("-", Assert.Single(Soql($"Select Name From Product2 where XCC_ProdCode__c='{code}B'"))["Name"].ToString());
        Assert.True(Timestamp(run, "PBLSF", "ProductsOut") >= start);
    }

    [Fact]
    public void ExportCustomersSendsAccountsAndTheirFidelityCards()
    {
        var barcode = "FC" + Guid.NewGuid().ToString("N")[..10];
        Guid ada = Guid.Empty, bea = Guid.Empty;
        var (run, start) = Prepare(uow =>
        {
            var contact = Contact(uow, "Ada", "Lovelace");
            new FidelityCards(uow) { ContactId = contact, CardBarcode = barcode, IsEnabled = true, ActivationStoreId = uow.Query<Stores>().Single(), FidelityCardTypeId = new FidelityCardTypes(uow) { Code = "STD" } };
            (ada, bea) = (Saved(uow, contact).ContactId, Saved(uow, Contact(uow, "Bea", "Rossi")).ContactId);
        });

        run.Run("PBLSF", "EXPORT-CUSTOMERS");

        Assert.Equal("Lovelace", Assert.Single(Soql($"Select LastName From Account where XCC_ContactId__c='{ada}'"))["LastName"].ToString());
        Assert.Equal("Rossi", Assert.Single(Soql($"Select LastName From Account where XCC_ContactId__c='{bea}'"))["LastName"].ToString());
        Assert.Equal(ada.ToString(), Assert.Single(Soql($"Select XCC_ContactId__c From Fidelity__c where XCC_CardBarcode__c='{barcode}'"))["XCC_ContactId__c"].ToString());
        Assert.True(Timestamp(run, "PBLSF", "CustomersOut") >= start);
    }

    [Fact]
    public void ExportTransactionsSendsTheReceiptsReceivedSinceTheTimestampWithTheirLines()
    {
        var receipts = new List<Guid>();
        var (run, start) = Prepare(uow =>
        {
            var style = new Styles(uow) { Code = "ST1", ProductId = new Products(uow) { ProductId = "0001", Code = "P1" } };
            var cash = new PosPaymentTypes(uow) { Code = "CASH", Name = "Cash" };
            // The two receipts are dated yesterday and today but are both received now. The test
            // expects both to be sent.
            foreach (var day in new[] { DateTime.Today.AddDays(-1), DateTime.Today })
            {
                var receipt = new Receipts(uow) { StoreId = uow.Query<Stores>().Single(), ReceiptNumber = 7, Day = day, CreateTime = day, ReceivedTime = DateTime.Now, TransactionSign = 1, TotalAmount = 40 };
                // A quantity of 2 at a net 20 matches the receipt total of 40.
                new Movements(uow) { ReceiptId = receipt, StyleId = style, Quantity = 2, NetUnitValueVatIncluded = 20, VatRate = 22 };
                new ReceiptPayments(uow) { ReceiptId = receipt, PosPaymentTypeId = cash, Amount = 40 };
                uow.CommitChanges();
                receipts.Add(receipt.ReceiptId);
            }
        });

        run.Run("PBLSF", "EXPORT-TRANSACTIONS");

        foreach (var receipt in receipts)
        {
            var sent = Assert.Single(Soql($"Select XCC_TotalAmount__c,XCC_PaymentType1Name__c From Transaction__c where XCC_RecepitId__c='{receipt}'"));
            Assert.Equal((40m, "Cash"), (sent["XCC_TotalAmount__c"].GetValue<decimal>(), sent["XCC_PaymentType1Name__c"].ToString()));
            Assert.Equal("2", Assert.Single(Soql($"Select XCC_Quantity__c From XCC_Transaction_Item__c where ReceiptId__c='{receipt}'"))["XCC_Quantity__c"].ToString());
        }
        Assert.True(Timestamp(run, "PBLSF", "TransactionsOut") >= start);
    }

    [Fact]
    public void ImportContactClustersReadsTheOrgsClustersAndTheirMembers()
    {
        Guid ada = Guid.Empty;
        var (run, start) = Prepare(uow => ada = Saved(uow, Contact(uow, "Ada", "Lovelace")).ContactId);
        var code = "CL" + Guid.NewGuid().ToString("N")[..6];
        // Upsert returns the org's record Ids; the checks below look the local rows up by those
        // Ids and not by XCC_Code__c.
        var clusters = Upsert("XCC_Contact_Cluster__c", "XCC_Code__c", new { XCC_Code__c = code, Name = "Gold", XCC_isActive__c = true }, new { XCC_Code__c = code + "B", Name = "Silver", XCC_isActive__c = false });
        // The member record is linked by the contact's Guid, as the local id the import resolves.
        var members = Upsert("XCC_Contact_Cluster_Detail__c", "Name", new { Name = code, XCC_ContactCluster__c = clusters[0], XCC_Contact_Id_Ipos__c = ada, XCC_isEnabled__c = true },
            new { Name = code + "B", XCC_ContactCluster__c = clusters[1], XCC_Contact_Id_Ipos__c = ada, XCC_isEnabled__c = false });

        run.Run("PBLSF", "IMPORT-CONTACTCLUSTERS");

        using var uow = run.Open();
        // The imported cluster's Code holds the org's record Id, clusters[0].
        var gold = uow.Query<ContactClusters>().Single(c => c.Code == clusters[0]);
        Assert.Equal(("Gold", true), (gold.Name, gold.IsActive));
        // The disabled member of the inactive cluster is imported too, keeping IsEnabled false.
        var member = uow.Query<ContactClusterDetails>().Single(d => d.ContactExternalCode == members[1]);
        Assert.Equal((clusters[1], ada, false), (member.ContactClusterId.Code, member.ContactId.ContactId, member.IsEnabled));
        // The timestamp is accepted up to one second before start.
        Assert.True(Timestamp(run, "PBLSF", "ContactClustersIn") >= start.AddSeconds(-1));
    }

    [Fact]
    public void ContactsThatTheClusterImportOnlyReadsAreNotExportedAgain()
    {
        // The contact is written straight into the run's JSON data file, dated yesterday, instead
        // of through a unit of work.
        var run = new ConsoleRun();
        var ada = Guid.NewGuid();
        var file = Path.Combine(run.Root, "data", "MELRATRA.json");
        var data = JsonNode.Parse(File.ReadAllText(file));
        // The contact's Guid is fixed here so that the cluster member created in the org can refer
        // to it.
        data["Contacts"] = new JsonArray(new JsonObject { ["ContactId"] = ada, ["FirstName"] = "Ada", ["LastName"] = "Lovelace", ["CountryId"] = 1, ["LastUpdateTime"] = DateTime.Today.AddDays(-1) });
        File.WriteAllText(file, data.ToJsonString());
        var code = "CL" + Guid.NewGuid().ToString("N")[..6];
        var cluster = Upsert("XCC_Contact_Cluster__c", "XCC_Code__c", new { XCC_Code__c = code, Name = "Gold", XCC_isActive__c = true })[0];
        Upsert("XCC_Contact_Cluster_Detail__c", "Name", new { Name = code, XCC_ContactCluster__c = cluster, XCC_Contact_Id_Ipos__c = ada, XCC_isEnabled__c = true });

        // The first export finds the contact as new.
        Assert.Contains("1 new customers to export", run.Run("PBLSF", "EXPORT-CUSTOMERS"));
        run.Run("PBLSF", "IMPORT-CONTACTCLUSTERS");

        // The cluster import has read the same contact as a member. Because the export still finds
        // 0, the import must not make it look changed.
        Assert.Contains("0 new customers to export", run.Run("PBLSF", "EXPORT-CUSTOMERS"));
    }

    [Fact]
    public void ExportAllGoesOnWhenTheOrgRefusesAStep()
    {
        Guid ada = Guid.Empty;
        var (run, start) = Prepare(uow =>
        {
            // The store gets a random id and no name. The org refuses it with
            // REQUIRED_FIELD_MISSING, so the stores step fails and its timestamp stays null.
            new Stores(uow) { StoreId = Random.Shared.Next(1000, int.MaxValue), Code = "NONAME", CompanyId = uow.Query<Companies>().Single() };
            ada = Saved(uow, Contact(uow, "Ada", "Lovelace")).ContactId;
        });

        var output = run.Run("PBLSF", "EXPORT-ALL");

        Assert.Contains("REQUIRED_FIELD_MISSING", output);
        Assert.Null(Timestamp(run, "PBLSF", "StoresOut"));
        // The customers step that follows still runs, sends the contact and moves its own
        // timestamp.
        Assert.Single(Soql($"Select Id From Account where XCC_ContactId__c='{ada}'"));
        Assert.True(Timestamp(run, "PBLSF", "CustomersOut") >= start);
    }
}
