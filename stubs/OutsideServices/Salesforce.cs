// Stand-in for the Salesforce REST API that the Salesforce connector (partner PBLSF) calls: the OAuth2 password grant.
using System.Collections.Concurrent;

namespace OutsideServices;

public static class Salesforce
{
    /// <summary>The tokens issued, with the user each was issued to.</summary>
    static readonly ConcurrentDictionary<string, string> tokens = new();

    public static void Map(WebApplication app)
    {
        app.MapPost("/salesforce/services/oauth2/token", (HttpRequest request) =>
        {
            var q = request.Query;
            if (q["grant_type"] != "password" || string.IsNullOrEmpty(q["client_id"]) || string.IsNullOrEmpty(q["username"]))
                return Results.BadRequest(new { error = "invalid_grant", error_description = "client_id, username and grant_type=password are required" });
            var token = Guid.NewGuid().ToString("N");
            tokens[token] = q["username"];
            return Results.Ok(new
            {
                access_token = token,
                instance_url = $"{request.Scheme}://{request.Host}/salesforce",
                id = $"{request.Scheme}://{request.Host}/salesforce/id/{q["username"]}",
                token_type = "Bearer",
                issued_at = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
                signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray()),
            });
        });
    }
}
