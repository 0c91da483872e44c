/*
 * Checks the colors endpoint: a color posted with an existing group code can be listed and read by
 * its id, while a post with no group code or an unknown one is refused with 400 and adds nothing.
 */
using System.Net;
using System.Text.Json.Nodes;
using Xunit;
using ZalleVel.MELRATRA;

namespace Backend.Tests;

[Collection("Api")]
public class MasterDataApiTests : IClassFixture<ApiFactory>
{
    readonly ApiFactory api;
    public MasterDataApiTests(ApiFactory api) { this.api = api; }

    [Fact]
    public async Task ColorsAreCreatedReadAndListed()
    {
        using (var uow = api.Open())
        {
            // The group is seeded directly because the API refers to it only by code, in the field
            // spelled ColorGrupCode.
            new ColorGroups(uow) { Code = "RED" };
            uow.CommitChanges();
        }
        var created = await api.Post("api/Colors", new { Code = "C01", Name = "Scarlet", ColorGrupCode = "RED" });
        Assert.True(created.IsSuccessStatusCode, await created.Content.ReadAsStringAsync());
        var list = await api.Get<JsonArray>("api/Colors");
        var color = Assert.Single(list);
        Assert.Equal("Scarlet", (string)color["name"]);
        var one = await api.Get<JsonNode>($"api/Colors/{(int)color["colorId"]}");
        Assert.Equal("C01", (string)one["code"]);

        var refused = await api.Post("api/Colors", new { Code = "C02", Name = "None" });
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        var unknownGroup = await api.Post("api/Colors", new { Code = "C03", Name = "Nobody's", ColorGrupCode = "NONE" });
        Assert.Equal(HttpStatusCode.BadRequest, unknownGroup.StatusCode);
        // The list still holds one color, which shows that the refused posts wrote no row.
        Assert.Single(await api.Get<JsonArray>("api/Colors"));
    }
}
