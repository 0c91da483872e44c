// Stand-in for the Selnovan lens-order service that the Web API's SelnovanLensOrders job calls (SelnovanIOManager): its
// topic that takes the jobs (Amazon SNS Publish, Query protocol, at /selnovan/jobs) and its queue that offers their results
// (Amazon SQS ReceiveMessage and DeleteMessage, JSON protocol, at /selnovan/results), both signed (AWS Signature Version 4)
// with the key pair of its settings.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.WebUtilities;

namespace OutsideServices;

public static class Selnovan
{
    /// <summary>A result on the queue: hidden until VisibleAt once read, and deleted by the receipt handle of its last reading.</summary>
    class Message { public string Id = Guid.NewGuid().ToString(), Body, ReceiptHandle; public DateTime VisibleAt; }

    static readonly List<Message> queue = new();
    static int lastOrderNumber;
    /// <summary>What a job must carry for its order to be elaborated.</summary>
    static readonly string[] jobFields = { "externalSystemJobId", "user", "clientSupplierId", "serialNumber", "companyCode", "supplierId", "order" };
    static readonly JsonSerializerOptions asIs = new();

    public static void Map(WebApplication app)
    {
        var settings = app.Configuration.GetSection("Selnovan");
        app.MapPost("/selnovan/jobs", async (HttpRequest request) =>
        {
            var body = await new StreamReader(request.Body).ReadToEndAsync();
            var form = QueryHelpers.ParseQuery(body);
            if (!Signed(request, body, settings))
                return SnsError(403, "SignatureDoesNotMatch", "The request signature does not match the service's key pair.");
            if (form["Action"] != "Publish")
                return SnsError(400, "InvalidAction", $"Action {form["Action"]} is not valid for this endpoint.");
            if (form["TopicArn"] != settings["TopicArn"])
                return SnsError(404, "NotFound", "Topic does not exist");
            var message = new Message { Body = Elaborate(form["Message"]) };
            lock (queue) queue.Add(message);
            return Results.Content($"<PublishResponse xmlns=\"http://sns.amazonaws.com/doc/2010-03-31/\"><PublishResult><MessageId>{message.Id}</MessageId></PublishResult>"
                + $"<ResponseMetadata><RequestId>{Guid.NewGuid()}</RequestId></ResponseMetadata></PublishResponse>", "text/xml");
        });
        app.MapPost("/selnovan/results", async (HttpRequest request) =>
        {
            var body = await new StreamReader(request.Body).ReadToEndAsync();
            if (!Signed(request, body, settings))
                return SqsError(403, "SignatureDoesNotMatch", "The request signature does not match the service's key pair.");
            var call = JsonDocument.Parse(body).RootElement;
            if (new Uri(call.GetProperty("QueueUrl").GetString()).AbsolutePath.TrimEnd('/') != "/selnovan/results")
                return SqsError(400, "QueueDoesNotExist", "The specified queue does not exist.");
            switch (request.Headers["X-Amz-Target"].ToString())
            {
                case "AmazonSQS.ReceiveMessage":
                    // MaxNumberOfMessages is taken as sent, whereas Amazon SQS refuses values
                    // outside 1 to 10.
                    var max = call.TryGetProperty("MaxNumberOfMessages", out var m) ? m.GetInt32() : 1;
                    // WaitTimeSeconds is not capped, whereas Amazon SQS refuses more than 20
                    // seconds.
                    var until = DateTime.Now.AddSeconds(call.TryGetProperty("WaitTimeSeconds", out var w) ? w.GetInt32() : 0);
                    while (true)
                    {
                        List<object> read;
                        lock (queue)
                            read = queue.Where(q => q.VisibleAt <= DateTime.Now).Take(max).Select(q =>
                            {
                                // Each read hides the message for 30 seconds, the default of an
                                // SQS queue. A VisibilityTimeout sent with the call is ignored
                                // here, unlike in Amazon SQS, which honours it.
                                q.VisibleAt = DateTime.Now.AddSeconds(30);
                                q.ReceiptHandle = Guid.NewGuid().ToString("N");
                                return (object)new { MessageId = q.Id, q.ReceiptHandle, MD5OfBody = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(q.Body))), q.Body };
                            }).ToList();
                        if (read.Count > 0 || DateTime.Now >= until)
                            return Results.Json(new { Messages = read }, asIs, "application/x-amz-json-1.0");
                        await Task.Delay(200);
                    }
                case "AmazonSQS.DeleteMessage":
                    var handle = call.GetProperty("ReceiptHandle").GetString();
                    lock (queue)
                        if (queue.RemoveAll(q => q.ReceiptHandle == handle) == 0)
                            return SqsError(400, "ReceiptHandleIsInvalid", $"The input receipt handle \"{handle}\" is not a valid receipt handle.");
                    return Results.Json(new { }, asIs, "application/x-amz-json-1.0");
                default:
                    return SqsError(400, "InvalidAction", "The action or operation requested is invalid.");
            }
        });
    }

    /// <summary>
    /// The job's result: an order number of the service's own sequence, or the error status when the job lacks a field that
    /// the order needs or the order is not a JSON object.
    /// </summary>
    static string Elaborate(string message)
    {
        var job = JsonSerializer.Deserialize<Dictionary<string, string>>(message);
        var missing = jobFields.FirstOrDefault(f => string.IsNullOrEmpty(job.GetValueOrDefault(f)));
        var error = missing != null ? $"The job lacks {missing}." : !IsObject(job["order"]) ? "The order is not a JSON object." : null;
        return JsonSerializer.Serialize(new
        {
            externalSystemJobId = job.GetValueOrDefault("externalSystemJobId"),
            selnovanOrderNumber = error == null ? $"SN{Interlocked.Increment(ref lastOrderNumber):D6}" : null,
            elaboratedOn = DateTime.Now,
            status = error == null ? "ELABORATED" : "ERROR",
            error,
        });
    }

    static bool IsObject(string json)
    {
        try { return JsonDocument.Parse(json).RootElement.ValueKind == JsonValueKind.Object; }
        catch (JsonException) { return false; }
    }

    /// <summary>Whether the request carries an AWS Signature Version 4 of its method, path, signed headers and body made with the settings' key pair.</summary>
    static bool Signed(HttpRequest request, string body, IConfiguration settings)
    {
        // Nothing checks how old X-Amz-Date is or whether it matches the date in the scope. AWS
        // refuses a request whose time is more than 15 minutes from its own clock.
        var auth = Regex.Match(request.Headers.Authorization.ToString(), @"Credential=([^/]+)/([^,]+), SignedHeaders=([^,]+), Signature=(\w+)");
        if (!auth.Success || auth.Groups[1].Value != settings["AccessKeyId"])
            return false;
        var headers = auth.Groups[3].Value;
        var canonical = string.Join("\n", request.Method, request.Path.Value, request.QueryString.Value.TrimStart('?'),
            string.Concat(headers.Split(';').Select(h => $"{h}:{request.Headers[h].ToString().Trim()}\n")), headers, Sha256(body));
        var scope = auth.Groups[2].Value;
        var key = Encoding.UTF8.GetBytes("AWS4" + settings["SecretAccessKey"]);
        foreach (var part in scope.Split('/'))
            key = HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(part));
        var toSign = $"AWS4-HMAC-SHA256\n{request.Headers["X-Amz-Date"]}\n{scope}\n{Sha256(canonical)}";
        return Convert.ToHexStringLower(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(toSign))) == auth.Groups[4].Value;
    }

    static string Sha256(string text) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text)));

    static IResult SnsError(int status, string code, string message) =>
        Results.Content($"<ErrorResponse xmlns=\"http://sns.amazonaws.com/doc/2010-03-31/\"><Error><Type>Sender</Type><Code>{code}</Code>"
            + $"<Message>{message}</Message></Error><RequestId>{Guid.NewGuid()}</RequestId></ErrorResponse>", "text/xml", statusCode: status);

    static IResult SqsError(int status, string code, string message) =>
        Results.Json(new Dictionary<string, string> { ["__type"] = "com.amazonaws.sqs#" + code, ["message"] = message }, asIs, "application/x-amz-json-1.0", status);
}
