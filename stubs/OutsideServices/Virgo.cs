// Stand-in for the Virgo logistics service that the EngineMilano connector (partner ENG) calls: its login (/token), then,
// with the token in the cookie access_token, the import calls (/importdati/...) that keep the articles, barcodes,
// suppliers, customers with their destinations and the documents they are sent, refusing (VResult false, the reasons in
// VKSegnalazioni) a record that lacks a required field or names an article, customer or supplier the service does not
// hold, and the export calls (/exportdati/...) that answer from what is kept: the documents of a type between two dates
// and the stock of an article (no content for an article it does not hold). Delivery notes (type 0) come in through
// importdocumento like any document; the stock of an article is set by the stand-in's own call /esistenze, as the
// warehouse's count would set it.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace OutsideServices;

public static class Virgo
{
    /// <summary>The tokens issued, with the user and database each was issued for.</summary>
    static readonly ConcurrentDictionary<string, (string user, string database)> tokens = new();

    /// <summary>What the service holds: articles and stock by IdProdotto, barcodes by code, suppliers by IdConto,
    /// customers by IdConto/IdDestinazione (0 the customer itself), documents in the order they came.</summary>
    static readonly ConcurrentDictionary<string, JsonObject> articles = new(), barcodes = new(), suppliers = new(), customers = new(), stock = new();
    static readonly List<JsonObject> documents = new();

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
        Import(app, "importarticoli", articles, a => Text(a, "IdProdotto"), a => Missing(a, "IdProdotto", "DsProdotto"));
        Import(app, "importarticolibarcode", barcodes, b => Text(b, "DsCodProdotto"),
            b => Missing(b, "IdProdotto", "DsCodProdotto") ?? Unknown(articles, Text(b, "IdProdotto"), "Articolo"));
        Import(app, "importfornitori", suppliers, f => Text(f, "IdConto"), f => Missing(f, "IdConto", "RagioneSociale"));
        Import(app, "importclientidestinazioni", customers, Destination,
            c => Missing(c, "IdConto", "RagioneSociale") ?? (Number(c, "IdDestinazione") == 0 ? null : Unknown(customers, Text(c, "IdConto") + "/0", "Cliente")));
        app.MapPost("/virgo/importdati/importdocumento", (HttpRequest request, JsonObject document) => Authorized(request, () =>
            Document(document, Missing(document, "IdCliente") ?? Unknown(customers, Text(document, "IdCliente") + "/" + Number(document, "IdDestinazione"), "Cliente"))));
        app.MapPost("/virgo/importdati/importdocumentoF", (HttpRequest request, JsonObject document) => Authorized(request, () =>
            Document(document, Missing(document, "IdFornitore") ?? Unknown(suppliers, Text(document, "IdFornitore"), "Fornitore"))));
        app.MapPost("/virgo/exportdati/documenti", (HttpRequest request, JsonObject filter) => Authorized(request, () =>
        {
            DateTime from = Date(filter, "DataDa") ?? DateTime.MinValue, to = Date(filter, "DataA") ?? DateTime.MaxValue;
            lock (documents)
                return Results.Ok(documents.Where(d => Number(d, "FlTipoDocumento") == Number(filter, "FlTipoDocumento")
                    && Date(d, "DataDocumento")?.Date >= from && Date(d, "DataDocumento")?.Date <= to
                    && (Text(filter, "IdCliente") == null || Text(filter, "IdCliente") == Text(d, "IdCliente"))).ToList());
        }));
        app.MapPost("/virgo/exportdati/esistenzaarticolo", (HttpRequest request, JsonObject query) => Authorized(request, () =>
        {
            var article = Text(query, "IdProdotto");
            if (Unknown(articles, article, "Articolo") != null)
                return Results.NoContent();
            return Results.Ok(stock.TryGetValue(article, out var held) ? held : new JsonObject { ["IdProdotto"] = article, ["DataElab"] = DateTime.Now });
        }));
        // The warehouse's count: what is available is what exists less what is committed to customers.
        app.MapPost("/virgo/esistenze", (List<JsonObject> counts) => Store(counts, stock, s => Text(s, "IdProdotto"), s =>
        {
            s["Disponibile"] = Number(s, "Esistenza") - Number(s, "ImpCli");
            s["DataElab"] = DateTime.Now;
            return Missing(s, "IdProdotto") ?? Unknown(articles, Text(s, "IdProdotto"), "Articolo");
        }));
    }

    static void Import(WebApplication app, string call, ConcurrentDictionary<string, JsonObject> held, Func<JsonObject, string> key, Func<JsonObject, string> refusal) =>
        app.MapPost("/virgo/importdati/" + call, (HttpRequest request, List<JsonObject> records) => Authorized(request, () => Store(records, held, key, refusal)));

    /// <summary>Keeps each record that is not refused (a record sent again replaces the one held); VResult is false when any is.</summary>
    static IResult Store(List<JsonObject> records, ConcurrentDictionary<string, JsonObject> held, Func<JsonObject, string> key, Func<JsonObject, string> refusal)
    {
        var messages = new List<string>();
        foreach (var record in records)
            if (refusal(record) is string message) messages.Add(message);
            else held[key(record)] = record;
        return Results.Ok(Answer(records.Count - messages.Count, 0, null, messages));
    }

    /// <summary>A document with a date and known articles on its goods rows (TipoRigo 1); number 0 takes the next number of
    /// its type and cause, a number its type and cause already have is refused. The service keys every document it keeps
    /// (KTestaDoc).</summary>
    static IResult Document(JsonObject document, string refusal)
    {
        var messages = new List<string> { refusal, Date(document, "DataDocumento") > DateTime.MinValue ? null : "Campo obbligatorio mancante: DataDocumento" };
        foreach (var row in (document["Righe"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Where(r => Number(r, "TipoRigo") == 1))
            messages.Add(Missing(row, "IdProdotto") ?? Unknown(articles, Text(row, "IdProdotto"), "Articolo"));
        lock (documents)
        {
            var ofType = documents.Where(d => Number(d, "FlTipoDocumento") == Number(document, "FlTipoDocumento") && Text(d, "IdCausale") == Text(document, "IdCausale")).ToList();
            var held = ofType.FirstOrDefault(d => Text(d, "KeyDocT") != null && Text(d, "KeyDocT") == Text(document, "KeyDocT"));
            if (Number(document, "Numero") == 0) document["Numero"] = held != null ? Number(held, "Numero") : ofType.Select(d => Number(d, "Numero")).DefaultIfEmpty().Max() + 1;
            else if (ofType.Any(d => Number(d, "Numero") == Number(document, "Numero")))
                messages.Add("Documento già esistente con il numero impostato: " + Number(document, "Numero"));
            messages.RemoveAll(m => m == null);
            if (messages.Count > 0) return Results.Ok(Answer(0, 0, null, messages));
            // A document sent again under its KeyDocT replaces the one held, under the same number.
            document["KTestaDoc"] = held != null ? Number(held, "KTestaDoc") : documents.Count + 1;
            if (held != null) documents[documents.IndexOf(held)] = document;
            else documents.Add(document);
            return Results.Ok(Answer(1, Number(document, "KTestaDoc"), Text(document, "KeyDocT"), messages));
        }
    }

    static IResult Authorized(HttpRequest request, Func<IResult> call) =>
        tokens.ContainsKey(request.Cookies["access_token"] ?? "") ? call() : Results.Unauthorized();

    static object Answer(int count, int record, string key, List<string> messages) =>
        new { VResult = messages.Count == 0, VRecordCount = count, VKRecord = record, VKKey = key, VKSegnalazioni = string.Join("; ", messages) };

    static string Missing(JsonObject record, params string[] fields) =>
        fields.Where(f => string.IsNullOrWhiteSpace(Text(record, f))).Select(f => "Campo obbligatorio mancante: " + f).FirstOrDefault();

    static string Unknown(ConcurrentDictionary<string, JsonObject> held, string key, string what) =>
        held.ContainsKey(key ?? "") ? null : $"{what} inesistente: {key}";

    static string Destination(JsonObject customer) => Text(customer, "IdConto") + "/" + Number(customer, "IdDestinazione");
    static string Text(JsonObject record, string field) => record[field]?.ToString();
    static int Number(JsonObject record, string field) => record[field] is JsonNode n ? n.GetValue<int>() : 0;
    static DateTime? Date(JsonObject record, string field) => record[field] is JsonNode n ? DateTime.Parse(n.ToString()) : null;
}
