/*
 * Drives the SelnovanLensOrders endpoint end to end. Each call posts one order as a job with a
 * fresh job id and a set of settings headers, then checks that the reply echoes that job id with a
 * non-empty receipt handle before the test reads the outcome fields. Valid jobs must come back
 * ELABORATED with distinct order numbers, and a job sent with an empty serialNumber header must
 * come back as ERROR.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

[Collection("Api")]
public class SelnovanLensOrderApiTests : IClassFixture<ApiFactory>
{
    readonly ApiFactory api;
    /// <summary>
    /// xUnit builds a new instance for every test, so StandIn.Start runs before each one.
    /// </summary>
    public SelnovanLensOrderApiTests(ApiFactory api) { this.api = api; StandIn.Start(); }

    /// <summary>Sends the order as a job to the stand-in's topic and queue, with the headers of the client and the key pair of its settings.</summary>
    async Task<JsonObject> Order(string order, string serialNumber)
    {
        var jobId = Guid.NewGuid();
        // JsonContent.Create of a string sends the order text as one JSON string value, not as a
        // nested JSON object.
        var request = new HttpRequestMessage(HttpMethod.Post, $"api/SelnovanLensOrders?externalSystemJobId={jobId}") { Content = JsonContent.Create(order) };
        foreach (var (name, value) in new[] { ("user", "optician"), ("accessKeyId", "SELNOVANLOCALKEY"), ("secretAccessKey", "selnovan-local-secret"),
            ("sendJobURL", StandIn.Url + "/selnovan/jobs"), ("readJobResultURL", StandIn.Url + "/selnovan/results"), ("clientSupplierId", "C42"),
            ("serialNumber", serialNumber), ("companyCode", "1"), ("supplierId", "SEL"), ("topicId", "arn:aws:sns:us-east-1:000000000000:selnovan-lens-jobs") })
            request.Headers.Add(name, value);
        var result = await (await api.CreateClient().SendAsync(request)).Content.ReadFromJsonAsync<JsonObject>();
        // The job id only travels in the query string, so finding it in the reply shows the result
        // belongs to this job.
        Assert.Equal(jobId, (Guid)result["externalSystemJobId"]);
        Assert.False(string.IsNullOrEmpty((string)result["receiptHandle"]));
        return result;
    }

    [Fact]
    public async Task LensOrderComesBackWithTheServicesOrderNumberOrItsError()
    {
        var first = await Order("""{ "eye": "R", "sphere": -1.25 }""", "S1");
        var second = await Order("""{ "eye": "L", "sphere": -1.0 }""", "S2");
        Assert.Equal("ELABORATED", (string)first["status"]);
        Assert.Null((string)first["error"]);
        Assert.Matches("^SN[0-9]{6}$", (string)first["selnovanOrderNumber"]);
        Assert.NotEqual((string)first["selnovanOrderNumber"], (string)second["selnovanOrderNumber"]);

        // The error names serialNumber, whose header is empty here, so no order number may come
        // back.
        var refused = await Order("""{ "eye": "R" }""", "");
        Assert.Equal("ERROR", (string)refused["status"]);
        Assert.Equal("The job lacks serialNumber.", (string)refused["error"]);
        Assert.Null((string)refused["selnovanOrderNumber"]);
    }
}
