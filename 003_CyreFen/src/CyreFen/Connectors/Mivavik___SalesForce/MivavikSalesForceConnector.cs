/*
 * Exports retail receipts to Salesforce through bulk ingest jobs and records an outcome for each
 * receipt in a document queue. Run hands off to ExportTransactions, which selects receipts since
 * the last stored timestamp, adds earlier sales that returns point to, queues them, then reads the
 * queue back to decide what to send. One OAuth token request serves the whole run. Each object
 * type is then sent twice, sales and then returns, and every send follows the same steps: create
 * job, build and upload CSV through a mapper, close, poll until complete, then fetch failed and
 * unprocessed rows. Those rows feed the shared failedReceiptStatuses set, which ExportTransactions
 * reads last to mark each queue item failed or remove it.
 */
using System.Net.Http.Headers;
using CsvHelper;
using CsvHelper.Configuration;
using DevExpress.Xpo;
using CyreFen.Connectors.Mivavik___SalesForce.Models;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using MimeKit;
using Newtonsoft.Json;
using NLog;
using Console = System.Console;
using Encoding = System.Text.Encoding;

namespace CyreFen.Connectors.Mivavik___SalesForce;

/// <summary>
/// Settings are read once in the constructor. Every REST path below is built from api_version and
/// the instance URL returned with the token.
/// </summary>
public class MivavikSalesForceConnector : BravadorConnector
{
    /// <summary>
    /// Used only for the OAuth token endpoint; all later calls go to the instance URL that comes
    /// back with the token.
    /// </summary>
    private string hostName;
    private string accessToken;
    private string clientId;
    private string clientSecret;
    private string bulkJobId;
    private string userName;
    private string password;
    private string instance_url;
    /// <summary>
    /// Inserted verbatim after /services/data/ in every request path, so it carries its own leading
    /// v, as in the default v58.0.
    /// </summary>
    private string api_version;
    /// <summary>
    /// Sent as the grant_type form field together with the client and user credentials in
    /// Authenticate.
    /// </summary>
    private string grant_type;
    private readonly UnitOfWork unitOfWork;
    private HttpClient client;
    private DocumentServices documentServices;
    /// <summary>
    /// Collects receipts with failed or unprocessed rows across every bulk job of a run. An entry
    /// is added only when no entry with the same ReceiptId exists, so each receipt keeps the first
    /// error list found for it.
    /// </summary>
    private HashSet<FailedReceiptsStatus> failedReceiptStatuses = new HashSet<FailedReceiptsStatus>();
    /// <summary>
    /// One client is reused for the token request and all job requests; each request sets its own
    /// Authorization header rather than relying on default headers.
    /// </summary>
    private HttpClient _httpClient = new HttpClient();

    public
        MivavikSalesForceConnector(
            UnitOfWork unitOfWork,
            string partner) : base(unitOfWork, partner)
    {
        this.unitOfWork = unitOfWork;
        PartnerFullName = "SalesForce";
        
        // Each setting is fetched by key, with the second argument as its default; the values stay
        // fixed for the life of this instance.
        hostName = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceHostName",
            "sandbox.crm.example");
        
        clientId = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceClientId",
            "YOUR_CLIENT_ID");
        
        clientSecret = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceClientSecret",
            "YOUR_CLIENT_SECRET");
        
        userName = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceUserName",
            "integration@crm.example");
        
        password = GetOrCreateStoreSetupParameter(
            "MivavikSalesForcePassword",
            "YOUR_PASSWORD");
        
        api_version = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceApiVersion",
            "v58.0");
        
        grant_type = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceGrantType",
            "client_credentials");

        // ExportFolder is static, so this value applies to every connector instance and must be
        // set before any BuildCsv call writes its copy.
        SalesforceCsvBuilder.ExportFolder = GetOrCreateStoreSetupParameter(
            "MivavikSalesForceExportFolder",
            @"C:\EVLEDEX\MivavikSalesForceExport");
    }


    /// <summary>
    /// Any operationType other than the exact, case-sensitive text EXPORT-TRANSACTIONS completes
    /// without doing anything.
    /// </summary>
    public async Task Run(string operationType)
    {
        if (operationType == "EXPORT-TRANSACTIONS")
        {
            await ExportTransactions();
        }
    }

    /// <summary>
    /// The set that is exported is whatever QueueGet returns, not only the receipts selected in
    /// this call, so items already in the queue are sent along with the new ones.
    /// </summary>
    private async Task ExportTransactions()
    {
        try
        {
            SetIsSuccessfullyExportedValue(null);

            // Authenticates once up front and uses the same token for all eight bulk jobs (four
            // object types, each for sales and for returns). A failed token request throws into
            // the catch below before anything is queued.
            var auth = await Authenticate();
            DateTime ts = GetTimestamp(ApiEntity.TransactionsOut);
            
            // When the stored timestamp falls in the year 2000, selection starts at midnight today
            // instead.
            if (ts.Year == 2000)
                ts = DateTime.Now.Date;
            
            // Captured before the query, so the next run's window starts at this moment and no
            // receipt arriving while this run works falls between two windows.
            DateTime now = DateTime.Now;
            
            documentServices = new DocumentServices(unitOfWork);

            // Go-live cutoff used for returns below. The default passed is today's date, and
            // Convert.ToDateTime parses the stored text with the current culture.
            var dtCase = Convert.ToDateTime(
                GetOrCreateStoreSetupParameter(
                    "SalesForceGoLiveDateTime",
                    Microsoft.OData.Edm.Date.Now.ToString()));
            
            // Selects receipts received since ts whose contact holds a card of a dynamic-level
            // type, leaving out receipt type 80 and sales with Notes MIX. ToList materialises them
            // so original sales can be appended below.
            var receipts = unitOfWork.Query<Receipts>()
                .Where(x => x.FidelityCardId != null &&
                            x.ContactId.FidelityCardsCollection.Count > 0
                            && x.ContactId.FidelityCardsCollection
                                .Any(fc => fc.FidelityCardTypeId.IsDynamicFidelityLevel)
                            && x.ReceivedTime >= ts
                            && (int)x.ReceiptType != 80
                            && !(x.TransactionSign == 1 && x.Notes != null && x.Notes == "MIX"))
                .ToList();
            
            // Iterates a separate list of the returns, so originals can be appended to receipts
            // inside the loop without changing the list being enumerated.
            foreach (var receipt in receipts.Where(x => x.TransactionSign < 0).ToList())
            {
                // Takes the first line of the return that points at a sold line; a return with no
                // such line adds nothing.
                var relatedMovements =
                    receipt.Session.Query<Movements>()
                        .Where(m => m.ReceiptId.ReceiptId == receipt.ReceiptId
                                    && m.ReturnProductMovementId != null)
                        .Select(m => m.ReturnProductMovementId)
                        .FirstOrDefault();
                    
                if (relatedMovements.HasValue)
                {
                    var originalReceipt = receipt.Session.Query<Movements>()
                        .FirstOrDefault(m => (Guid?)m.MovementId == relatedMovements);

                    // Starts as true, so an original line that cannot be found, or one received
                    // after the go-live date, never causes an addition here.
                    bool alreadyAdded = true;
                    
                    if (originalReceipt != null)
                    {
                        // Example: with go-live on 1 March, a sale from 20 February that has no
                        // exported PDNSF record is added and travels with its return. A sale from
                        // 5 March is not added.
                        if (originalReceipt.ReceivedTime.Date <= dtCase.Date)
                        {
                            alreadyAdded = unitOfWork.Query<ExportData>()
                                .Any(x => x.InternalKey == originalReceipt.ReceiptId.ToString()
                                          && x.ExportTime != null
                                          && x.ExportType == "PDNSF");
                        }
                    }

                    if (!alreadyAdded)
                    {
                        // Appends the receipt that owns the original line. Two returns pointing at
                        // lines of the same sale each append it, so QueueAdd can receive the same
                        // id twice.
                        receipts.Add(originalReceipt.ReceiptId);
                    }
                }
            }
            
            // Every selected receipt is queued by its ReceiptId. The export below is driven by
            // what QueueGet returns.
            foreach (var receipt in receipts)
            {
                documentServices.QueueAdd(
                    "Transactions",
                    receipt.ReceiptId,
                    "SalesForce");
            }
            
            // Advanced before anything is sent, so a failure later in this run does not select
            // these receipts again; from here on they exist only as queue items.
            SetTimestamp(ApiEntity.TransactionsOut, now);
            
            var receiptsQueueItems =
                documentServices.QueueGet(
                    "Transactions",
                    "SalesForce");

            LogHelper.LogInfo($"{receiptsQueueItems.Count} receipt queue items to export");
            
            // Keys that are not valid Guids become Guid.Empty and are dropped, so such queue items
            // are neither sent nor marked below.
            var queuedReceipts = receiptsQueueItems.Select(x => new
                {
                    ReceiptId = Guid.TryParse(x.InternalKey, out var parsedId)
                        ? parsedId
                        : Guid.Empty,
                })
                .Where(x =>  x.ReceiptId != Guid.Empty)
                .ToList();

            if (!queuedReceipts.Any())
            {
                LogHelper.LogInfo("Queue is empty");
                return;
            }
            
            var receiptIds = queuedReceipts.Select(q => q.ReceiptId).ToList();
            // Loads the receipt objects for the parsed ids. When none are found, the run ends and
            // the queue is left as it is.
            var receipt_s = GetReceipts(receiptIds);

            if (receipt_s.Count == 0)
            {
                LogHelper.LogInfo("No Receipts To Export!");
                return;
            }
            
            // Orders go first, then items, adjustments and payments. The awaits run one after
            // another, so each job finishes before the next is created.
            var objectTypes = new[]
            {
                SalesforceObjectType.Order__c,
                SalesforceObjectType.Order_Item__c,
                SalesforceObjectType.Order_Item_Adjustment__c,
                SalesforceObjectType.Payment__c
            };
            
            foreach (var objectType in objectTypes)
            {
                // Sales (sign above zero) and returns (sign below zero) go in separate jobs; a
                // receipt with sign 0 is sent in neither.
                await ProcessBulkObjectAsync(objectType, receipt_s.Where(x => x.TransactionSign > 0).ToList(), auth);
                await ProcessBulkObjectAsync(objectType, receipt_s.Where(x => x.TransactionSign < 0).ToList(), auth);
            }
            
            // Any error from any of the eight jobs marks the whole receipt failed; otherwise its
            // queue item is removed.
            foreach (var receipt in receipt_s)
            {
                var receipt1 = receipt;
                if (failedReceiptStatuses.Any(x => x.ReceiptId == receipt1.ReceiptId))
                {
                    var failedEntry = failedReceiptStatuses
                        .FirstOrDefault(x => x.ReceiptId == receipt1.ReceiptId);

                    // Example: errors A, A and B become "A | B". An entry with an empty error list
                    // gets the generic message instead.
                    var errorMessage = failedEntry?.Errors.Count > 0 
                        ? string.Join(" | ", failedEntry.Errors.Distinct()) 
                        : "Not all Salesforce object exports completed successfully.";

                    documentServices.QueueMarkFailed(
                        "Transactions",
                        receipt.ReceiptId.ToString(),
                        errorMessage,
                        "SalesForce"
                    );
                    
                    LogHelper.LogInfo($"Receipt {receipt.ReceiptId} failed export. Errors: {errorMessage}");
                }
                else
                {
                    documentServices.QueueRemove(
                        "Transactions",
                        receipt.ReceiptId.ToString(),
                        "SalesForce");
                    
                    LogHelper.LogInfo($"Receipt {receipt.ReceiptId} exported successfully for all object types.");
                }
            }
            // Called only after every receipt has been marked, passing the same queue name and
            // partner text used above.
            await CheckFailedRecordsAndSendEmail(
                documentServices,
                Partner,
                "Transactions",
                "SalesForce");
            
            
        }
        catch (Exception ex)
        {
            // Any exception, including a bulk job timeout or a Failed state, ends the run here.
            // Receipts not yet marked above keep their current queue state.
            await LogAndSendEmailForErrorAndRecovery(ex);
        }
    }

    /// <summary>
    /// The steps must run in this order: the job id from CreateBulkJob is needed for upload and
    /// close, and the result CSVs are read only after polling reports JobComplete.
    /// </summary>
    private async Task ProcessBulkObjectAsync(
        SalesforceObjectType objectType,
        List<Receipts> receipts,
        SalesforceAuthContext auth)
    {
        LogHelper.LogInfo($"Starting export for {objectType}");
        
        var job = await CreateBulkJob(objectType, auth);
        LogHelper.LogInfo("Created job with ID " + job.id);
        
        string csv;
        // Each object type uses its own mapper. CsvHelper derives the CSV header from the element
        // type the mapper returns.
        switch (objectType)
        {
            case SalesforceObjectType.Order__c:
                csv = SalesforceCsvBuilder
                    .BuildCsv(new OrderMapper()
                        .Map(receipts));
                break;
            case SalesforceObjectType.Order_Item__c:
                csv = SalesforceCsvBuilder
                    .BuildCsv(new OrderItemMapper()
                        .Map(receipts));
                break;
            case SalesforceObjectType.Order_Item_Adjustment__c:
                csv = SalesforceCsvBuilder
                    .BuildCsv(new OrderItemAdjustmentMapper()
                        .Map(receipts));
                break;
            case SalesforceObjectType.Payment__c:
                csv = SalesforceCsvBuilder.BuildCsv(new PaymentMapper()
                    .Map(receipts));
                break;
            case SalesforceObjectType.Coupon__c:
                csv = SalesforceCsvBuilder
                    .BuildCsv(new CouponMapper()
                        .Map(receipts));
                break;
            // Not reached for the five defined enum members; it catches other integer values cast
            // to the enum.
            default:
                throw new Exception("Unknown object type");
        }
        
        await UploadCSV(job.id, csv, auth);
        await CloseBulkJob(job.id, auth);
        
        // Waits until the job completes. A Failed or Aborted state, or the timeout, throws and
        // skips the result handling below.
        await GetJobInfo(job.id, auth);
        
        // Both result CSVs are fetched once the job completes; a row in either one counts its
        // receipt as failed.
        string failedRecordsCsv = await GetFailedRecords(job.id, auth); 
        string unprocessedRecordsCsv = await GetUnprocessedRecords(job.id, auth);
        
        var result = new BulkJobProcessingResult
        {
            ObjectType = objectType
        };

        // Only receipts not yet in the set are added. A receipt that already failed on Order__c
        // keeps those errors even if its items fail too.
        foreach (var failed in ParseFailedReceiptErrors(failedRecordsCsv, objectType))
        {
            if (!failedReceiptStatuses.Any(x => x.ReceiptId == failed.Key))
            {
                failedReceiptStatuses.Add(new FailedReceiptsStatus
                {
                    ReceiptId = failed.Key,
                    Errors = failed.Value
                });
            }
        }


        // Unprocessed rows follow the same first-entry-wins rule as failed rows.
        foreach (var unprocessed in ParseFailedReceiptErrors(
                     unprocessedRecordsCsv,
                     objectType))
        {
            if (!failedReceiptStatuses.Any(x => x.ReceiptId == unprocessed.Key))
            {
                failedReceiptStatuses.Add(new FailedReceiptsStatus
                {
                    ReceiptId = unprocessed.Key,
                    Errors = unprocessed.Value
                });
            }
        }
        
        LogHelper.LogInfo($"{objectType} export completed");
    }
    
    /// <summary>
    /// Groups Salesforce error texts by receipt id. Example: two rows with the same id and errors X
    /// and Y give one entry holding [X, Y]. Rows whose id column is missing or not a Guid are
    /// ignored.
    /// </summary>
    private Dictionary<Guid, List<string>> ParseFailedReceiptErrors(string csvContent, SalesforceObjectType objectType)
    {
        var failedReceiptErrors = new Dictionary<Guid, List<string>>();

        // Empty or whitespace-only content yields an empty map without creating a reader.
        if (string.IsNullOrWhiteSpace(csvContent))
            return failedReceiptErrors;

        using (var reader = new StringReader(csvContent))
        {
            // Lenient reading: the bad-data, missing-field and header-validation callbacks are
            // switched off, so irregular rows still give whatever fields they contain.
            var config = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = true,
                BadDataFound = null,
                MissingFieldFound = null,
                HeaderValidated = null
            };
            using (var csv = new CsvReader(reader, config))
            {
                string receiptColumn = GetReceiptColumnName(objectType);

                // Dynamic records from CsvHelper are ExpandoObjects keyed by header name, which is
                // why the cast below to IDictionary works.
                var records = csv.GetRecords<dynamic>();

                foreach (var record in records)
                {
                    // Convert dynamic record to dictionary for safe field access
                    var row = (IDictionary<string, object>)record;

                    // A missing id column gives null, which TryParse rejects. A missing sf__Error
                    // column gives placeholder text instead.
                    string salesforceRecordId = row.ContainsKey(receiptColumn) ? row[receiptColumn]?.ToString() : null;
                    string error = row.ContainsKey("sf__Error") ? row["sf__Error"]?.ToString() : "Unknown Salesforce error";

                    if (Guid.TryParse(salesforceRecordId, out var receiptId))
                    {
                        // An adjustment names its receipt line; the receipt is that line's.
                        if (objectType == SalesforceObjectType.Order_Item_Adjustment__c)
                            receiptId = unitOfWork.GetObjectByKey<Movements>(receiptId)?.ReceiptId.ReceiptId ?? receiptId;

                        // Creates the list the first time a receipt is seen, so later rows for it
                        // append.
                        if (!failedReceiptErrors.ContainsKey(receiptId))
                            failedReceiptErrors[receiptId] = new List<string>();

                        failedReceiptErrors[receiptId].Add(error);
                    }
                }

                return failedReceiptErrors;
            }
        }
    }
    
    /// <summary>
    /// Names the result-CSV column that is read as the key for each object type. For adjustments
    /// the value is a line id, which the caller resolves to its receipt. Any other type throws.
    /// </summary>
    private string GetReceiptColumnName(SalesforceObjectType objectType)
    {
        return objectType switch
        {
            SalesforceObjectType.Order__c => "External_Order_ID__c",
            SalesforceObjectType.Order_Item__c => "Order__r.External_Order_ID__c",
            SalesforceObjectType.Order_Item_Adjustment__c => "Order_Item__r.External_Order_ID__c",
            SalesforceObjectType.Payment__c => "Order__r.External_Order_ID__c",
            SalesforceObjectType.Coupon__c => "External_Id__c",
            _ => throw new Exception($"Unsupported object type: {objectType}")
        };
    }
    
    /// <summary>
    /// Creates an upsert ingest job named after the enum member, with its external id field taken
    /// from ExternalIdFieldMap. The LF line ending declared here matches the normalisation done in
    /// UploadCSV.
    /// </summary>
    private async Task<SalesforceCreateBulkJobResponse> CreateBulkJob(
        SalesforceObjectType objectType,
        SalesforceAuthContext auth)
    {
        // The indexer throws KeyNotFoundException for any type missing from the map.
        var externalIdField = ExternalIdFieldMap[objectType];

        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = new Uri(
                auth.InstanceUrl +
                "/services/data/" + api_version +
                "/jobs/ingest")
        };

        request.Headers.Authorization =
            new AuthenticationHeaderValue("Bearer", auth.AccessToken);

        var body = new
        {
            @object = objectType.ToString(),
            externalIdField = externalIdField,
            contentType = "CSV",
            operation = "upsert",
            lineEnding = "LF"
        };
        request.Content =
            new StringContent(
                JsonConvert.SerializeObject(body),
                Encoding.UTF8,
                "application/json");
        
        LogHelper.LogDebug($"Req:\n {request.Content}");
        
        var response = await _httpClient.SendAsync(request);
        var content = await response.Content.ReadAsStringAsync();
        
        LogHelper.LogDebug($"Resp: Status Code: {response.StatusCode}, Body:\n {content}");
        
        // Only 200 counts as success. A JSON array body is treated as a list of Salesforce errors:
        // each errorCode and message is logged, then the method throws.
        if (response.StatusCode != System.Net.HttpStatusCode.OK)
        {
            dynamic errorResponse = JsonConvert.DeserializeObject(content);
            
            if (errorResponse is Newtonsoft.Json.Linq.JArray)
            {
                foreach (var error in errorResponse)
                {
                    string errorCode = error.errorCode;
                    string errorMessage = error.message;
                    LogHelper.LogError($"CreateBulkJob failed: {errorCode} - {errorMessage}");
                }
                throw new Exception("CreateBulkJob failed. See logs for details.");
            }
            else
            {
                // Any other non-200 body is only logged, and processing continues to the
                // deserialization below.
                LogHelper.LogError("CreateBulkJob failed, unknown format: " + content);
            }
        }
        
        var result = JsonConvert.DeserializeObject<SalesforceCreateBulkJobResponse>(content);
        // Guards an empty body, which deserializes to null.
        if (result == null)
        {
            LogHelper.LogError("Failed to deserialize CreateBulkJob response: " + content);
            throw new Exception("Failed to create bulk job. See logs for details.");
        }
        return result;
    }
    
    /// <summary>
    /// Posts the five credential fields, form-encoded, to the token endpoint on hostName. Returns
    /// the access token together with the instance URL that every later request uses.
    /// </summary>
    private async Task<SalesforceAuthContext> Authenticate()
    {
        var authRequest = new HttpRequestMessage(
            HttpMethod.Post,
            $"https://{hostName}/services/oauth2/token");

        authRequest.Content = new FormUrlEncodedContent(
            new Dictionary<string, string>
            {
                ["grant_type"] = grant_type,
                ["client_id"] = clientId,
                ["client_secret"] = clientSecret,
                ["username"] = userName,
                ["password"] = password,
            });
        
        LogHelper.LogDebug($"Authentication Request: {authRequest.Content.ReadAsStringAsync()}");
        
        var response = await _httpClient.SendAsync(authRequest);
        var content = await response.Content.ReadAsStringAsync();
        
        var tokenResponse =
            JsonConvert.DeserializeObject<SalesforceTokenResponse>(content);
        
        LogHelper.LogDebug($"Authentication Response: {tokenResponse}");
        
        // Checked after deserialization, so a rejected request throws here before an auth context
        // is built.
        response.EnsureSuccessStatusCode();
        
        return new SalesforceAuthContext
        {
            AccessToken = tokenResponse.access_token,
            InstanceUrl = tokenResponse.instance_url
        };
    }

    /// <summary>
    /// Sets the job state to UploadComplete, which tells Salesforce the data is in and the job can
    /// be processed. This call must come after UploadCSV and before GetJobInfo polls.
    /// </summary>
    private async Task CloseBulkJob(
        string bulkJobId,
        SalesforceAuthContext auth)
    {
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Patch,
            RequestUri =
                new Uri(
                    $"{auth.InstanceUrl}" +
                    $"/services/data/{api_version}/jobs/ingest/{bulkJobId}")
        };
            
        request.Headers.Authorization =
            new AuthenticationHeaderValue(
                "Bearer",
                auth.AccessToken);
            
        request.Content =
            new StringContent(
                JsonConvert.SerializeObject(
                    new
                    {
                        state = "UploadComplete"
                    }),
                Encoding.UTF8,
                "application/json");
        
        LogHelper.LogInfo("Closing Bulk Job with ID: " + bulkJobId);
        
        var _request_content = await request.Content.ReadAsStringAsync();
        LogHelper.LogDebug("Close Job Request:\n " + _request_content);
        
        var response = await _httpClient.SendAsync(request);
        var content = await response.Content.ReadAsStringAsync();

        // Deserialized before the status check; the job state logged at the end is read from this
        // body.
        dynamic deserialized = JsonConvert.DeserializeObject(content);
        LogHelper.LogDebug($"Close Job Response: Status Code: {response.StatusCode}, Body:\n {content}");

        response.EnsureSuccessStatusCode();
        LogHelper.LogInfo($"Bulk Job {bulkJobId} closed. Job state: {deserialized.state} ");
    }

    /// <summary>
    /// Sends the whole CSV in one PUT to the job's batches path. Any error is logged with its
    /// exception and rethrown unchanged.
    /// </summary>
    private async Task UploadCSV(
        string jobId,
        string csvContent,
        SalesforceAuthContext auth)
    {
        try
        {
            LogHelper.LogDebug("Uploading CSV\n " + csvContent);
            
            // CRLF is replaced first so that it becomes one LF rather than two. Example:
            // "a\r\nb\rc" becomes "a\nb\nc", which matches the LF line ending the job declared.
            csvContent = csvContent
                .Replace("\r\n", "\n")
                .Replace("\r", "\n");
            
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Put,
                RequestUri =
                    new Uri(
                        $"{auth.InstanceUrl}/services/data/{api_version}/jobs/ingest/{jobId}/batches")
            };

            request.Headers.Authorization =
                new AuthenticationHeaderValue("Bearer", auth.AccessToken);

            request.Content =
                new StringContent(csvContent, Encoding.UTF8, "text/csv");
            
            LogHelper.LogInfo("Uploading CSV for Job ID: " + jobId);
            
            var response = await _httpClient.SendAsync(request);
            var content = await response.Content.ReadAsStringAsync();
            
            LogHelper.LogDebug(
                $"Upload CSV Response: Status Code: {response.StatusCode}, Body:\n {content}");

            response.EnsureSuccessStatusCode();
        }
        catch (Exception ex)
        {
            LogHelper.LogError("Error uploading CSV. ", ex);
            throw;
        }
    }

    /// <summary>
    /// Polls every 2 seconds until JobComplete, and throws for Failed or Aborted or once 15 minutes
    /// have passed. That allows at most about 450 polls, fewer because each request's own time also
    /// counts.
    /// </summary>
    private async Task GetJobInfo(
        string jobId,
        SalesforceAuthContext auth)
    {
        var timeout = TimeSpan.FromMinutes(15);
        var startTime = DateTime.UtcNow;
        while (true)
        {
            // Checked before each request, so once more than 15 minutes have elapsed no further
            // poll is sent.
            if (DateTime.UtcNow - startTime > timeout)
            {
                throw new TimeoutException($"Waiting for Bulk Job {jobId} exceeded timeout of {timeout.TotalMinutes} minutes.");
            }
            var request = new HttpRequestMessage
            {
                Method = HttpMethod.Get,
                RequestUri =
                    new Uri(
                        $"{auth.InstanceUrl}" +
                        $"/services/data/{api_version}/jobs/ingest/{jobId}")
            };

            request.Headers.Authorization =
                new AuthenticationHeaderValue(
                    "Bearer",
                    auth.AccessToken);

            var response = await _httpClient.SendAsync(request);
            var content = await response.Content.ReadAsStringAsync();
            
            LogHelper.LogDebug(
                $"Get Job Info Response: Status Code: {response.StatusCode}, response:\n {content}");

            response.EnsureSuccessStatusCode();
            
            
            if (content == null)
            {
                throw new Exception("Response content is null.");
            }

            dynamic obj = JsonConvert.DeserializeObject(content);

            if (obj == null)
            {
                throw new Exception("Could not deserialize response.");
            }

            string state = obj.state;
            LogHelper.LogInfo("State is " + state);

            // Any other state, such as Open, UploadComplete or InProgress, falls through to the
            // delay and the next poll.
            if (state == "JobComplete")
            {
                break;
            }

            if (state == "Failed" || state == "Aborted")
            {
                throw new Exception(
                    $"Bulk job {jobId} failed with state: {state}, " +
                    $"error message: {obj.errorMessage}");
            }

            await Task.Delay(2000);
        }
    }

    private async Task<string> GetFailedRecords(
        string jobId,
        SalesforceAuthContext auth)
    {
        return await GetJobCsvResult(jobId, "failedResults", auth);
    }
    
    private async Task<string> GetUnprocessedRecords(
        string jobId,
        SalesforceAuthContext auth)
    {
        var csvContent = await GetJobCsvResult(jobId, "unprocessedrecords", auth);
        
        return csvContent;
    }

    /// <summary>
    /// Fetches one result CSV of a completed job. resultType is used verbatim as the last path
    /// segment, as in failedResults and unprocessedrecords.
    /// </summary>
    private async Task<string> GetJobCsvResult(
        string jobId,
        string resultType,
        SalesforceAuthContext auth)
    {
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Get,
            RequestUri =
                new Uri(
                    $"{auth.InstanceUrl}" +
                    $"/services/data/{api_version}/jobs/ingest/{jobId}/{resultType}")
        };

        request.Headers.Authorization =
            new AuthenticationHeaderValue(
                "Bearer",
                auth.AccessToken);

        var response = await _httpClient.SendAsync(request);
        var content = await response.Content.ReadAsStringAsync();

        LogHelper.LogDebug(
            $"Get Job {resultType} Response: Status Code: {response.StatusCode}, response:\n{content}");

        // A non-success status throws HttpRequestException before any content is returned.
        response.EnsureSuccessStatusCode();

        if (content == null)
        {
            throw new Exception("Response content is null for " + resultType + ", jobId: " + jobId);
        }

        return content;
    }

    /// <summary>
    /// Each mapper implements this. The element type it chooses becomes T in BuildCsv, and so
    /// decides the CSV's columns and its file name.
    /// </summary>
    public interface ISalesforceMapper<T>
    {
        IEnumerable<T> Map(List<Receipts> receipts);
    }

    /// <summary>
    /// The upsert key sent with CreateBulkJob for each object type; Salesforce matches uploaded
    /// rows to existing records by this field's value.
    /// </summary>
    private static readonly Dictionary<SalesforceObjectType, string> ExternalIdFieldMap =
        new()
        {
            [SalesforceObjectType.Order__c] = "External_Order_ID__c",
            [SalesforceObjectType.Order_Item__c] = "External_Order_ID__c",
            [SalesforceObjectType.Order_Item_Adjustment__c] = "External_Order_ID__c",
            [SalesforceObjectType.Payment__c] = "External_Id__c",
            [SalesforceObjectType.Coupon__c] = "External_Id__c"
        };
    
    /// <summary>
    /// Returned by Authenticate. Every bulk request builds its URL from InstanceUrl and sends
    /// AccessToken as a Bearer header.
    /// </summary>
    public class SalesforceAuthContext
    {
        public string AccessToken { get; set; } = null!;
        public string InstanceUrl { get; set; } = null!;
    }

    /// <summary>
    /// Produces one order row per receipt.
    /// </summary>
    public class OrderMapper : ISalesforceMapper<SalesforceOrder>
    {
        public IEnumerable<SalesforceOrder> Map(List<Receipts> receipts)
        {
            return receipts.Select(r =>
            {
                // Example: TotalAmount 90 with line discounts of 10, of which 4 come from
                // dynamic-level card promotions or promotion type HB, gives subtotal 100, discount
                // 6 and loyalty discount 4.
                var totalDiscount = r.MovementsCollection
                    .SelectMany(m => m.MovementDiscountsCollection)
                    .Sum(x => x.DiscountValue);

                var loyaltyDiscountSum = r.MovementsCollection
                    .SelectMany(m => m.MovementDiscountsCollection)
                    .Where(x =>
                        (x.PromotionId != null && x.PromotionId.CardTypeId != null &&
                         x.PromotionId.CardTypeId.IsDynamicFidelityLevel)
                        || (x.PromotionId != null && x.PromotionId.PromotionTypeId != null &&
                            x.PromotionId.PromotionTypeId.Code == "HB"))
                    .Sum(x => x.DiscountValue);
                
                LogHelper.LogDebug($"Exporting ReceiptID: {r.ReceiptId}");

                // The order number is the store's external code followed by the receipt number
                // padded to 8 digits, so S1 and 123 give S100000123. Returns (sign -1) set
                // Is_Returned__c, report TotalAmount as the return amount and take a return type
                // from Notes; sales report 0 and an empty type.
                var item = new SalesforceOrder
                {
                    Order_Number__c = r.StoreId.ExternalCode + 
                                      r.ReceiptNumber.ToString().PadLeft(8, '0'),
                    External_Order_ID__c = r.ReceiptId.ToString(),
                    Account_External_Id__c = r.ContactId.ContactId.ToString(),
                    Order_Date__c = r.CreateTime,
                    Order_Channel__c = "Retail",
                    Store_External_Id__c = r.StoreId.ExternalCode,
                    Order_Status__c = "Delivered",
                    Payment_Status__c = "Paid",
                    Subtotal_Amount__c = r.TotalAmount + totalDiscount,
                    Discount_Amount__c = totalDiscount - loyaltyDiscountSum,
                    Loyalty_Discount__c = loyaltyDiscountSum,
                    Total_Amount__c = r.TotalAmount,
                    Is_Returned__c = r.TransactionSign == -1,
                    CurrencyIsoCode = "EUR",
                    Return_Amount__c = (r.TransactionSign == 1 ? 0 : r.TotalAmount),
                    Gift_Flag__c = r.MovementsCollection
                        .Any(x => x.RowDiscountValue > 0 &&
                                  x.NetUnitValueVatIncluded <= 0.01m),
                    Shipping_Type__c = "Store",
                    Return_Type__c = r.TransactionSign == -1
                        ? (r.Notes == "MIX"
                            ? "StoreCredit"
                            : r.Notes != "MIX "
                                ? "Reso in Store"
                                : string.Empty)
                        : string.Empty
                };
                
                // For a return, the parent order is the receipt owning the sold line that its
                // first return line points to. It stays null when no line points anywhere or that
                // line is not found.
                if (r.TransactionSign == -1)
                {
                    var returnProductMovementId = r.MovementsCollection
                        .FirstOrDefault(m =>
                            m.ReturnProductMovementId != null)
                        ?.ReturnProductMovementId;

                    var parentReceiptId = r.Session
                        .Query<Movements>()
                        .FirstOrDefault(x => x.MovementId == returnProductMovementId)
                        ?.ReceiptId
                        .ReceiptId;

                    item.Parent_Order_External_Order_ID__c =
                        parentReceiptId;
                }

                return item;
            });
        }
    }

    /// <summary>
    /// Produces one item row per line whose style has a product; receipts or lines that fail the
    /// null checks are skipped without notice.
    /// </summary>
    public class OrderItemMapper : ISalesforceMapper<SalesforceOrderItem>
    {
        public IEnumerable<SalesforceOrderItem> Map(List<Receipts> receipts)
        {
            return receipts
                .Where(r => r != null && r.MovementsCollection != null)
                .SelectMany(r =>
                    r.MovementsCollection
                        .Where(rl =>
                            rl != null &&
                            rl.StyleId != null &&
                            rl.StyleId.ProductId != null)
                        .Select(rl =>
                        {
                            var product = rl.StyleId.ProductId;

                            // Subfamily and family may be missing; their codes then become empty
                            // strings.
                            var subfamily = product.ProductSubfamilyId;
                            var family = subfamily?.ProductFamilyId;

                            // Null discount collections and null entries count as zero.
                            var sumDiscounts =
                                rl.MovementDiscountsCollection?
                                    .Sum(x => x?.DiscountValue ?? 0)
                                ?? 0;

                            // Example: a return line with quantity -2 gets Quantity__c null and
                            // Returned_Quantity__c 2, while a sale line of 2 gets Quantity__c 2.
                            // Season type 1 maps to AI, 2 to PE, anything else to empty. The
                            // line's MovementId is the key that adjustment rows reference.
                            return new SalesforceOrderItem
                            {
                                Name =
                                    (product.Code   ?? "N/A") +
                                    "-" +
                                    (product.Name ?? "N/A"),
                                External_Order_ID__c = rl.MovementId,
                                SKU__c = rl.StyleId.ExternalCode ?? string.Empty,
                                Line__c = family?.Code ?? string.Empty,
                                Type__c = subfamily?.Code ?? string.Empty,
                                Season__c = product.SeasonId != null
                                    ? product.SeasonId.SeasonType switch
                                    {
                                        1 => "AI",
                                        2 => "PE",
                                        _ => string.Empty
                                    }
                                    : string.Empty,
                                Shape__c = product.ProductTypeId?.Code ?? string.Empty,
                                Quantity__c = r.TransactionSign == 1 ? rl.Quantity : null,
                                Unit_Price__c = rl.GrossUnitValueVatIncluded,
                                Discount_Amount__c = sumDiscounts,
                                Net_Unit_Price__c = rl.NetUnitValueVatIncluded,
                                Line_Total__c = rl.NetRowValueVatIncluded,
                                Returned_Quantity__c = r.TransactionSign == -1 ? Math.Abs(rl.Quantity) : null,
                                Is_Returned__c = r.TransactionSign == -1,
                                Order_External_Id__c = r.ReceiptId
                            };
                        })
                );
        }

    }

    public class OrderItemAdjustmentMapper
        : ISalesforceMapper<SalesforceOrderItemAdjustment>
    {
        /// <summary>
        /// Produces one row per line discount, with the amount negated, so a discount of 5 is sent
        /// as -5. Code and Name come from the promotion and fall back to the discount cause. Each
        /// row points at its item by MovementId, which is why failure parsing maps adjustment ids
        /// back through Movements.
        /// </summary>
        public IEnumerable<SalesforceOrderItemAdjustment> Map(
            List<Receipts> receipts)
        {
            return receipts
                .SelectMany(r => r.MovementsCollection
                    .SelectMany(rl => rl.MovementDiscountsCollection
                        .Select(adj => new SalesforceOrderItemAdjustment
                        {
                            Amount__c =
                                -1 * adj.DiscountValue,
                            Discount_code__c =
                                adj.PromotionId?.Code
                                ?? adj.DiscountCauseId?.Code,
                            Name =
                                adj.PromotionId?.Name
                                ?? adj.DiscountCauseId?.Name,
                            External_Order_ID__c =
                                adj.MovementDiscountId,
                            Order_Item_External_Order_ID__c =
                                adj.MovementId.MovementId,
                        })));
        }
    }

    public class PaymentMapper : ISalesforceMapper<SalesforcePayment>
    {
        /// <summary>
        /// Produces one payment row per receipt payment, keyed by ReceiptPaymentId and linked to
        /// its order by ReceiptId.
        /// </summary>
        public IEnumerable<SalesforcePayment> Map(List<Receipts> receipts)
        {
            return receipts
                .SelectMany(r => r.ReceiptPaymentsCollection
                    .Select(p => new SalesforcePayment()
                    {
                        External_Id__c =
                            p.ReceiptPaymentId.ToString(),
                        Description__c =
                            p.PosPaymentTypeId.Name,
                        Payment_code__c =
                            p.PosPaymentTypeId.Code,
                        Amount__c =
                            p.Amount,
                        Order_External_Id__c =
                            r.ReceiptId,
                        Voucher_code__c =
                            GetVoucherCode(p)
                    }));
           
        }

        /// <summary>
        /// An explicit voucher code is returned first. For a MIX return, the code is the barcode of
        /// the first line of the sale receipt with the same number, store, cash register and day;
        /// in every other case it is null.
        /// </summary>
        private string GetVoucherCode(ReceiptPayments payment)
        {
            if (payment.VoucherCode != null)
            {
                return payment.VoucherCode;
            }

            if (payment.ReceiptId.TransactionSign == -1 && payment.ReceiptId.Notes == "MIX")
            {
                // Takes the first match with sign 1; if several match, the query decides which one
                // comes first.
                var receipt = payment.Session.Query<Receipts>()
                    .FirstOrDefault(r => r.ReceiptNumber == payment.ReceiptId.ReceiptNumber
                                         && r.StoreId == payment.ReceiptId.StoreId
                                         && r.CashRegister == payment.ReceiptId.CashRegister
                                         && r.Day == payment.ReceiptId.Day 
                                         && r.TransactionSign == 1);
                if (receipt != null)
                {
                    return receipt.MovementsCollection.FirstOrDefault()?.Barcode;
                }
            }

            return null;
        }
    }

    public class CouponMapper
        : ISalesforceMapper<SalesforceCoupon>
    {
        /// <summary>
        /// Produces one coupon row per line discount that carries a voucher code; the code is also
        /// used as the description.
        /// </summary>
        public IEnumerable<SalesforceCoupon> Map(List<Receipts> receipts)
        {
            return receipts
                .SelectMany(r => r.MovementsCollection
                    .SelectMany(rl => rl.MovementDiscountsCollection
                        .Where(x => x.VoucherCode != null)
                        .Select(c => new SalesforceCoupon()
                        {
                            CouponCode__c =
                                c.VoucherCode,
                            Order_External_Id__c =
                                r.ReceiptId,
                            Description__c =
                                c.VoucherCode,
                            Type__c = 
                                "Discount",
                            Order_item_External_Id__c =
                                c.MovementId.MovementId,
                            Amount__c =
                                c.DiscountValue
                        })));
        }
    }
    
    /// <summary>
    /// Member names are sent verbatim as the Salesforce object name in CreateBulkJob, so renaming a
    /// member changes the target object.
    /// </summary>
    public enum SalesforceObjectType
    {
        Order__c,
        Order_Item__c,
        Order_Item_Adjustment__c,
        Payment__c,
        Coupon__c
    }
    
    /// <summary>
    /// Errors holds the sf__Error texts collected for one receipt from the first job that reported
    /// it.
    /// </summary>
    public class FailedReceiptsStatus
    {
        public Guid ReceiptId { get; set; }
        public List<string> Errors { get; set; }
    }
    
    public class BulkJobProcessingResult
    {
        public SalesforceObjectType ObjectType { get; set; }

        public HashSet<Guid> SuccessfulReceiptIds { get; set; }
            = new HashSet<Guid>();

        public Dictionary<Guid, List<string>> FailedReceiptErrors { get; set; }
            = new Dictionary<Guid, List<string>>();
    }
    
    public static class SalesforceCsvBuilder
    {
        /// <summary>
        /// The folder of the CSV copies, set by the connector from its settings.
        /// </summary>
        public static string ExportFolder;

        /// <summary>
        /// Writes the records to an in-memory CSV with comma delimiters and LF line breaks, saves a
        /// copy to disk and returns the text. Any failure, including the file write, is wrapped and
        /// rethrown, so the upload never starts.
        /// </summary>
        public static string BuildCsv<T>(IEnumerable<T> records)
        {
            try
            {
                var config = new CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture)
                {
                    HasHeaderRecord = true,
                    NewLine = "\n",
                    Delimiter = ","
                };

                string objectName = typeof(T).Name;
                string exportFolder = ExportFolder;

                // Creates the folder, including any missing parent folders, on first use.
                if (!Directory.Exists(exportFolder))
                {
                    Directory.CreateDirectory(exportFolder);
                }

                // The timestamp is only precise to the second. Two CSVs of the same type built
                // within one second, such as a sales batch and a returns batch, get the same name,
                // and the later write replaces the earlier file.
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");

                string fileName = $"{objectName}_{timestamp}.csv";
                string fullPath = Path.Combine(exportFolder, fileName);

                using (var writer = new StringWriter())
                using (var csv = new CsvWriter(writer, config))
                {
                    // Enumerating the records here runs the mapper's deferred query, so mapping
                    // errors surface inside this try.
                    csv.WriteRecords(records);
                    string csvContent = writer.ToString();

                    File.WriteAllText(fullPath, csvContent);

                    return csvContent;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Failed because", e);
            }
        }
    }
}
