// Stand-in for the Virgo logistics service that the EngineMilano connector (partner ENG) calls: its login.
using System.Collections.Concurrent;

namespace OutsideServices;

public static class Virgo
{
    /// <summary>The tokens issued, with the user and database each was issued for.</summary>
    static readonly ConcurrentDictionary<string, (string user, string database)> tokens = new();

    public static void Map(WebApplication app)
    {
        app.MapPost("/virgo/token", async (HttpRequest request) =>
        {
            var form = await request.ReadFormAsync();
            string user = form["username"], database = form["dbname"];
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(form["password"]) || string.IsNullOrEmpty(database))
                return Results.Unauthorized();
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = (user, database);
            return Results.Ok(new { Token = token, IsVerified = true, UserName = user, IssuedAt = DateTime.Now, Expiration = DateTime.Now.AddHours(8) });
        });
    }
}
