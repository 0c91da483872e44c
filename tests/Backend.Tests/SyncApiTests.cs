/*
 * Checks the Sync endpoints that hand whole tables to clients: each test writes rows with XPO,
 * then reads the endpoint as JSON. A reference comes out as its key, flattened into a field named
 * after the reference and its key, and an incremental table filters by lastUpdateTime.
 */
using System.Text.Json.Nodes;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Api")]
public class SyncApiTests : IClassFixture<ApiFactory>
{
    readonly ApiFactory api;
    public SyncApiTests(ApiFactory api) { this.api = api; }

    [Fact]
    public async Task WholeTableIsProjectedWithTheKeysOfItsReferences()
    {
        using (var uow = api.Open())
        {
            new Countries(uow) { Code = "IT", CodeISO2 = "IT", Name = "Italia", CurrencyId = new Currencies(uow) { CurrencyId = "EUR" } };
            new Countries(uow) { Code = "FR", CodeISO2 = "FR", Name = "France" };
            new CompanyTypes(uow) { Code = "SUP" };
            uow.CommitChanges();
        }
        var countries = await api.Get<JsonArray>("api/SyncCountries");
        // France has no currency, so its field is null; ordering by code puts IT first.
        Assert.Equal(["EUR", null], countries.OrderBy(c => (string)c["code"] == "IT" ? 0 : 1).Select(c => (string)c["currencyIdCurrencyId"]));
        var companyType = (await api.Get<JsonArray>("api/SyncCompanyTypes")).Single(t => (string)t["code"] == "SUP").AsObject();
        // Only the key and code come out, in that order, with no reference objects.
        Assert.Equal(["companyTypeId", "code"], companyType.Select(p => p.Key));
    }

    [Fact]
    public async Task IncrementalTableLeavesOutRowsNotChangedSinceTheGivenTime()
    {
        using (var uow = api.Open())
        {
            new ClinicalStatus(uow) { ModifyTime = new DateTime(2026, 1, 10) };
            new ClinicalStatus(uow) { ModifyTime = new DateTime(2026, 3, 10), ContactId = new Contacts(uow) };
            uow.CommitChanges();
        }
        // 1 February falls between the two modify times, so only the March row is newer.
        var changed = await api.Get<JsonArray>("api/SyncClinicalStatus?lastUpdateTime=2026-02-01");
        Assert.Equal(new DateTime(2026, 3, 10), (DateTime)Assert.Single(changed)["modifyTime"]);
        // Without lastUpdateTime both rows come back.
        Assert.Equal(2, (await api.Get<JsonArray>("api/SyncClinicalStatus")).Count);
    }

    /// <summary>
    /// Fails if any AutoMapper map leaves a destination member without a source.
    /// </summary>
    [Fact]
    public void EveryMapHasASourceForEachMember() =>
        api.Services.GetRequiredService<IMapper>().ConfigurationProvider.AssertConfigurationIsValid();
}
