// Stand-in for the WebNet CRM loyalty service that the WebNet CRM connector (partner WEB) calls: getCard, with the Basic
// credentials of its settings, answered from the cards (each with its customer) that it was given through its own call
// POST /webnet/cards.
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json.Nodes;

namespace OutsideServices;

public static class WebNetCrm
{
    /// <summary>The response_card of a card number that the CRM does not know.</summary>
    const int UnknownCard = 1;

    /// <summary>The cards it was given, in getCard's card shape (card, type, customer, surname, name, ...), by number.</summary>
    static readonly ConcurrentDictionary<string, JsonObject> cards = new();

    public static void Map(WebApplication app)
    {
        var settings = app.Configuration.GetSection("WebNetCrm");
        var credentials = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes($"{settings["Username"]}:{settings["Password"]}"));

        app.MapPost("/webnet/cards", (HttpRequest request, JsonObject card) =>
        {
            if (request.Headers.Authorization != credentials)
                return Results.Unauthorized();
            if (string.IsNullOrEmpty((string)card["card"]) || (int?)card["customer"] is not > 0)
                return Results.BadRequest(new { error = "card and customer (greater than 0) are required" });
            cards[(string)card["card"]] = card;
            return Results.Ok(card);
        });

        app.MapGet("/webnet/loyalty/getCard", (HttpRequest request, string cards) =>
        {
            if (request.Headers.Authorization != credentials)
                return Results.Unauthorized();
            var found = cards.Split(',').Select(number => WebNetCrm.cards.TryGetValue(number, out var card)
                ? Answer(card.DeepClone().AsObject(), 0)
                : Answer(new JsonObject { ["card"] = number }, UnknownCard));
            return Results.Ok(new JsonObject { ["response"] = 0, ["cards"] = new JsonArray(found.ToArray()) });
        });
    }

    static JsonNode Answer(JsonObject card, int code)
    {
        card["response_card"] = code;
        return card;
    }
}
