using System.Net.Http.Json;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using PrineTec;
using Xunit;

namespace Backend.Tests;

/// <summary>The Web API through its own start, on a database of its own.</summary>
public class ApiFactory : WebApplicationFactory<ErrorResult>
{
    public readonly string ConnectionString = TestDatabase.NewConnectionString();

    /// <summary>The Web API's folder as its content root, which the factory otherwise finds from the working folder that console runs change.</summary>
    static ApiFactory() => Environment.SetEnvironmentVariable("ASPNETCORE_TEST_CONTENTROOT_PRINETEC", Path.Combine(Repo.Root, "001_PrineTec"));

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:MELRATRAConnectionString", ConnectionString);

    public UnitOfWork Open() => TestDatabase.Open(ConnectionString);

    public async Task<T> Get<T>(string url)
    {
        var response = await CreateClient().GetAsync(url);
        Assert.True(response.IsSuccessStatusCode, $"{url}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}");
        return await response.Content.ReadFromJsonAsync<T>();
    }

    public async Task<HttpResponseMessage> Post(string url, object body) => await CreateClient().PostAsJsonAsync(url, body);
}

/// <summary>The API's configuration is process-wide, so its tests run one class at a time.</summary>
[CollectionDefinition("Api")]
public class ApiCollection { }
