// Stand-in for the Salesforce org that the two Salesforce connectors call: the OAuth2 token (password grant of partner
// PBLSF, client credentials of MIVAVIKSALESFORCECONNECTOR), the REST API's SOQL query with paging and composite upserts
// by external id, and the Bulk 2.0 ingest jobs (CSV upserts, with their failed and unprocessed records). The records sent
// through either API are kept in memory per object; the section "Salesforce" of the settings is the org's configuration
// (its connected app and user, the fields it requires, the lookups between objects, the query page size).
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using CsvHelper;

namespace OutsideServices;

public static class Salesforce
{
    /// <summary>The tokens issued, with the user each was issued to.</summary>
    static readonly ConcurrentDictionary<string, string> tokens = new();

    /// <summary>The org's records per object; every access holds <see cref="gate"/>.</summary>
    static readonly Dictionary<string, List<JsonObject>> objects = new(StringComparer.OrdinalIgnoreCase);
    static readonly object gate = new();

    /// <summary>The rest of each query result not yet fetched, by query locator, with the result's total size.</summary>
    static readonly ConcurrentDictionary<string, (List<JsonObject> rows, int total)> cursors = new();

    static readonly ConcurrentDictionary<string, Job> jobs = new();
    static IConfiguration org;

    public static void Map(WebApplication app)
    {
        org = app.Configuration.GetSection("Salesforce");
        // The login host (the bulk connector's https://{host}/services/oauth2/token) and the instance's own path.
        app.MapPost("/services/oauth2/token", Token);
        app.MapPost("/salesforce/services/oauth2/token", Token);

        var api = app.MapGroup("/salesforce/services/data/{version}").AddEndpointFilter(async (context, next) =>
        {
            var header = context.HttpContext.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ") && tokens.ContainsKey(header[7..]) ? await next(context)
                : Refuse(401, "INVALID_SESSION_ID", "Session expired or invalid");
        });

        api.MapGet("/query/{locator?}", (string version, string locator, string q) =>
        {
            List<JsonObject> rows;
            int total;
            if (locator != null)
            {
                if (!cursors.TryRemove(locator, out var cursor)) return Refuse(404, "INVALID_QUERY_LOCATOR", "invalid query locator");
                (rows, total) = cursor;
            }
            else
            {
                try { rows = Query(version, q ?? ""); }
                catch (FormatException e) { return Refuse(400, "MALFORMED_QUERY", e.Message); }
                total = rows.Count;
            }
            int size = org.GetValue("QueryBatchSize", 2000);
            string next = rows.Count > size ? $"{Guid.NewGuid():N}-{total - rows.Count + size}" : null;
            if (next != null) cursors[next] = (rows.Skip(size).ToList(), total);
            return Results.Ok(new { totalSize = total, done = next == null, nextRecordsUrl = next == null ? null : $"/services/data/{version}/query/{next}", records = rows.Take(size) });
        });

        api.MapPatch("/composite/sobjects/{type}/{field}", (string type, string field, JsonObject body) =>
        {
            var sent = body["records"]?.AsArray().Select(r => r.AsObject()).ToList() ?? [];
            if (sent.Count > 200) return Refuse(400, "EXCEEDED_ID_LIMIT", "record limit exceeded (200)");
            lock (gate)
            {
                var values = sent.Select(r => r.Where(p => p.Key != "attributes").ToDictionary(p => p.Key, p => p.Value?.DeepClone(), StringComparer.OrdinalIgnoreCase)).ToList();
                var refusals = sent.Select((r, i) => r["attributes"]?["type"]?.ToString() != type
                    ? $"INVALID_TYPE:a record of type {r["attributes"]?["type"]} sent for {type}" : Refusal(type, field, values[i])).ToList();
                bool rolledBack = body["allOrNone"]?.GetValue<bool>() == true && refusals.Any(r => r != null);
                return Results.Ok(values.Select((v, i) =>
                {
                    var refusal = refusals[i] ?? (rolledBack ? "ALL_OR_NONE_OPERATION_ROLLED_BACK:Record rolled back because not all records were valid" : null);
                    if (refusal != null)
                        return new { id = (string)null, success = false, errors = new object[] { new { statusCode = refusal.Split(':')[0], message = refusal[(refusal.IndexOf(':') + 1)..], fields = Array.Empty<string>() } }, created = false };
                    var (id, created) = Save(type, field, v);
                    return new { id, success = true, errors = Array.Empty<object>(), created };
                }).ToList());
            }
        });

        api.MapPost("/jobs/ingest", (string version, JsonObject body, HttpRequest request) =>
        {
            string type = body["object"]?.ToString(), field = body["externalIdField"]?.ToString();
            // Only upsert jobs are accepted, while a real org's Bulk 2.0 ingest also takes insert,
            // update, delete and hardDelete jobs.
            if (string.IsNullOrEmpty(type) || body["operation"]?.ToString() != "upsert" || string.IsNullOrEmpty(field) || (body["contentType"]?.ToString() ?? "CSV") != "CSV")
                return Refuse(400, "INVALIDJOB", "an upsert job of CSV needs object and externalIdField");
            var job = new Job { Id = "750" + Guid.NewGuid().ToString("N")[..15], Object = type, ExternalIdField = field, Version = version, User = tokens[request.Headers.Authorization.ToString()[7..]] };
            jobs[job.Id] = job;
            return Results.Ok(job.Info());
        });

        api.MapPut("/jobs/ingest/{id}/batches", async (string id, HttpRequest request) =>
        {
            if (!jobs.TryGetValue(id, out var job)) return Refuse(404, "NOT_FOUND", "no job " + id);
            if (job.State != "Open" || job.Csv != null) return Refuse(409, "INVALIDJOBSTATE", "the job's data is uploaded already");
            job.Csv = await new StreamReader(request.Body).ReadToEndAsync();
            return Results.Created();
        });

        api.MapPatch("/jobs/ingest/{id}", (string id, JsonObject body) =>
        {
            if (!jobs.TryGetValue(id, out var job)) return Refuse(404, "NOT_FOUND", "no job " + id);
            if (body["state"]?.ToString() != "UploadComplete" || job.State != "Open") return Refuse(409, "INVALIDJOBSTATE", "only an open job can be closed");
            job.State = "UploadComplete";
            var info = job.Info();
            // The job is processed at once inside the close request, so a later status read
            // already shows JobComplete or Failed, where a real org queues the job and reports
            // InProgress while it runs; the reply still says UploadComplete because info was taken
            // before processing.
            lock (gate) Process(job);
            return Results.Ok(info);
        });

        api.MapGet("/jobs/ingest/{id}", (string id) => jobs.TryGetValue(id, out var job) ? Results.Ok(job.Info()) : Refuse(404, "NOT_FOUND", "no job " + id));

        api.MapGet("/jobs/ingest/{id}/failedResults", (string id) => jobs.TryGetValue(id, out var job)
            ? Results.Text(Csv(["sf__Id", "sf__Error", .. job.Header], job.Failed.Select(f => (string[])["", f.error, .. f.row])), "text/csv")
            : Refuse(404, "NOT_FOUND", "no job " + id));

        api.MapGet("/jobs/ingest/{id}/unprocessedrecords", (string id) => jobs.TryGetValue(id, out var job)
            ? Results.Text(Csv(job.Header, job.Unprocessed), "text/csv")
            : Refuse(404, "NOT_FOUND", "no job " + id));
    }

    static async Task<IResult> Token(HttpRequest request)
    {
        var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
        string Value(string name) => form?[name].FirstOrDefault() ?? request.Query[name].FirstOrDefault();
        string grant = Value("grant_type"), user = org["UserName"];
        if (grant != "password" && grant != "client_credentials")
            return Results.BadRequest(new { error = "unsupported_grant_type", error_description = "grant type not supported" });
        if (Value("client_id") != org["ClientId"] || Value("client_secret") != org["ClientSecret"])
            return Results.BadRequest(new { error = "invalid_client", error_description = "invalid client credentials" });
        if (grant == "password" && (Value("username") != user || Value("password") != org["Password"] + org["SecurityToken"]))
            return Results.BadRequest(new { error = "invalid_grant", error_description = "authentication failure" });
        var token = Guid.NewGuid().ToString("N");
        // Tokens here never expire and are never revoked, whereas a real org's session tokens
        // lapse after the session timeout and are then refused with INVALID_SESSION_ID.
        tokens[token] = user;
        return Results.Ok(new
        {
            access_token = token,
            instance_url = $"{request.Scheme}://{request.Host}/salesforce",
            id = $"{request.Scheme}://{request.Host}/salesforce/id/{user}",
            token_type = "Bearer",
            issued_at = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(),
            signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray()),
        });
    }

    static IResult Refuse(int status, string code, string message) => Results.Json(new[] { new { message, errorCode = code } }, statusCode: status);

    /// <summary>The SOQL that the connectors send: SELECT fields FROM object [WHERE condition AND ...], a condition
    /// comparing a field with null, a 'string', a date-time, true/false or a number.</summary>
    static List<JsonObject> Query(string version, string soql)
    {
        // A query with ORDER BY, LIMIT or GROUP BY and no WHERE clause fails this pattern and gets
        // MALFORMED_QUERY, though a real org accepts such queries.
        var m = Regex.Match(soql.Trim(), @"^select\s+(.+?)\s+from\s+(\w+)(?:\s+where\s+(.+))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        if (!m.Success) throw new FormatException("unexpected query: " + soql);
        var fields = m.Groups[1].Value.Split(',').Select(f => f.Trim()).ToList();
        var conditions = m.Groups[3].Success ? Regex.Split(m.Groups[3].Value.Trim(), @"\s+and\s+", RegexOptions.IgnoreCase) : [];
        string type = m.Groups[2].Value;
        lock (gate)
            return Rows(type).Where(r => conditions.All(c => Matches(r, c))).Select(r =>
            {
                var row = new JsonObject { ["attributes"] = new JsonObject { ["type"] = type, ["url"] = $"/services/data/{version}/sobjects/{type}/{r["Id"]}" } };
                foreach (var field in fields) row[field] = r[field]?.DeepClone();
                return row;
            }).ToList();
    }

    static bool Matches(JsonObject record, string condition)
    {
        var m = Regex.Match(condition, @"^(\w+)\s*(!=|>=|<=|=|>|<)\s*(.+)$");
        if (!m.Success) throw new FormatException("unexpected condition: " + condition);
        string op = m.Groups[2].Value, literal = m.Groups[3].Value.Trim(), value = record[m.Groups[1].Value]?.ToString();
        if (literal.Equals("null", StringComparison.OrdinalIgnoreCase)) return (value == null) == (op == "=");
        if (value == null) return false;
        // Strings are compared ordinally, so case matters here, whereas SOQL compares string
        // values without regard to case.
        int c = literal.StartsWith('\'') ? string.CompareOrdinal(value, literal.Trim('\''))
            : Regex.IsMatch(literal, @"^\d{4}-\d\d-\d\dT") ? DateTimeOffset.Parse(value, CultureInfo.InvariantCulture).CompareTo(DateTimeOffset.Parse(literal, CultureInfo.InvariantCulture))
            : bool.TryParse(literal, out var flag) ? bool.Parse(value).CompareTo(flag)
            : decimal.Parse(value, CultureInfo.InvariantCulture).CompareTo(decimal.Parse(literal, CultureInfo.InvariantCulture));
        return op switch { "=" => c == 0, "!=" => c != 0, ">" => c > 0, "<" => c < 0, ">=" => c >= 0, _ => c <= 0 };
    }

    static List<JsonObject> Rows(string type) => objects.TryGetValue(type, out var rows) ? rows : objects[type] = new();

    static JsonObject Find(string type, string field, string value) => Rows(type).FirstOrDefault(r => r[field]?.ToString() == value);

    /// <summary>Why the org refuses to upsert these values ("CODE:message"), or null: the external id is missing, or a
    /// field that the org requires of that object is empty in the values and in the record they update.</summary>
    static string Refusal(string type, string externalIdField, Dictionary<string, JsonNode> values)
    {
        var key = values.GetValueOrDefault(externalIdField)?.ToString();
        if (string.IsNullOrEmpty(key)) return $"MISSING_ARGUMENT:{externalIdField} not specified";
        var existing = Find(type, externalIdField, key);
        var missing = org.GetSection("Required:" + type).GetChildren().Select(f => f.Value)
            .Where(f => string.IsNullOrEmpty((values.TryGetValue(f, out var v) ? v : existing?[f])?.ToString())).ToList();
        return missing.Count > 0 ? $"REQUIRED_FIELD_MISSING:Required fields are missing: [{string.Join(", ", missing)}]" : null;
    }

    /// <summary>Inserts or updates the record with that external id; the org stamps its Id and dates.</summary>
    static (string id, bool created) Save(string type, string externalIdField, Dictionary<string, JsonNode> values)
    {
        var now = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'.000+0000'", CultureInfo.InvariantCulture);
        var record = Find(type, externalIdField, values[externalIdField].ToString());
        bool created = record == null;
        if (created)
        {
            // Every object's Ids start with the same two characters here, while a real org gives
            // each object its own three-character key prefix.
            record = new JsonObject(new JsonNodeOptions { PropertyNameCaseInsensitive = true }) { ["Id"] = "a0" + Guid.NewGuid().ToString("N")[..16], ["CreatedDate"] = now };
            Rows(type).Add(record);
        }
        foreach (var (name, value) in values) record[name] = value?.DeepClone();
        record["LastModifiedDate"] = now;
        return (record["Id"].ToString(), created);
    }

    /// <summary>Upserts the job's CSV row by row. A row that names a lookup by the parent's external id
    /// ("Order__r.External_Order_ID__c") gets the parent's Id, or fails when the org has no such parent; an empty cell
    /// leaves the field as it is. A row with another number of columns than the header fails the job, and the rows from
    /// there on are left unprocessed.</summary>
    static void Process(Job job)
    {
        var rows = new List<string[]>();
        using (var parser = new CsvParser(new StringReader(job.Csv ?? ""), CultureInfo.InvariantCulture))
            while (parser.Read()) rows.Add(parser.Record);
        if (rows.Count == 0)
        {
            (job.State, job.ErrorMessage) = ("Failed", "InvalidBatch : no data uploaded");
            return;
        }
        job.Header = rows[0];
        for (int i = 1; i < rows.Count; i++)
        {
            if (rows[i].Length != job.Header.Length)
            {
                (job.State, job.ErrorMessage) = ("Failed", $"InvalidBatch : row {i} has {rows[i].Length} columns, the header {job.Header.Length}");
                job.Unprocessed.AddRange(rows.Skip(i));
                return;
            }
            var values = new Dictionary<string, JsonNode>(StringComparer.OrdinalIgnoreCase);
            string error = null;
            for (int c = 0; c < job.Header.Length && error == null; c++)
            {
                string column = job.Header[c], cell = rows[i][c];
                if (cell == "") continue;
                if (!column.Contains('.'))
                {
                    values[column] = cell;
                    continue;
                }
                var (relation, parentField) = (column[..column.IndexOf('.')], column[(column.IndexOf('.') + 1)..]);
                var lookup = Regex.Replace(relation, "__r$", "__c");
                var parentType = org[$"Lookups:{job.Object}:{lookup}"];
                var parent = parentType == null ? null : Find(parentType, parentField, cell);
                if (parent != null) values[lookup] = parent["Id"].DeepClone();
                else error = parentType == null ? $"INVALID_FIELD:No such relation '{relation}' on entity '{job.Object}'"
                    : $"INVALID_FIELD:Foreign key external ID: {cell} not found for field {parentField} in entity {parentType}";
            }
            error ??= Refusal(job.Object, job.ExternalIdField, values);
            if (error == null) Save(job.Object, job.ExternalIdField, values);
            else job.Failed.Add((rows[i], error + ":--"));
            job.Processed++;
        }
        job.State = "JobComplete";
    }

    static string Csv(string[] header, IEnumerable<string[]> rows)
    {
        using var writer = new StringWriter();
        using (var csv = new CsvWriter(writer, new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture) { NewLine = "\n" }))
            foreach (var row in rows.Prepend(header))
            {
                foreach (var cell in row) csv.WriteField(cell);
                csv.NextRecord();
            }
        return writer.ToString();
    }

    sealed class Job
    {
        public string Id, Object, ExternalIdField, Version, User, Csv, ErrorMessage, State = "Open";
        public readonly DateTime Created = DateTime.UtcNow;
        public string[] Header = [];
        public readonly List<(string[] row, string error)> Failed = new();
        public readonly List<string[]> Unprocessed = new();
        public int Processed;

        public object Info() => new
        {
            id = Id, operation = "upsert", @object = Object, createdById = User, createdDate = Created, systemModstamp = DateTime.UtcNow,
            state = State, externalIdFieldName = ExternalIdField, concurrencyMode = "Parallel", contentType = "CSV",
            apiVersion = float.Parse(Version.TrimStart('v'), CultureInfo.InvariantCulture), lineEnding = "LF", columnDelimiter = "COMMA",
            numberRecordsProcessed = Processed, numberRecordsFailed = Failed.Count, errorMessage = ErrorMessage,
        };
    }
}
