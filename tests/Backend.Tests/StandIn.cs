using Microsoft.AspNetCore.Builder;

namespace Backend.Tests;

/// <summary>
/// The stand-in server for the outside systems (stubs/OutsideServices), started once for the whole test run
/// on the addresses of its own appsettings.json, which the seed's settings point at. What it keeps is shared by
/// every test, so each test makes records of its own.
/// </summary>
public static class StandIn
{
    static readonly Lazy<WebApplication> server = new(() =>
    {
        var app = OutsideServices.Server.Build(Array.Empty<string>(), Path.Combine(Repo.Root, "stubs", "OutsideServices"));
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    });

    public const string Url = "http://127.0.0.1:5100";

    public static void Start() => _ = server.Value;
}
