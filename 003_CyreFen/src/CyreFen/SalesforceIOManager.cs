/*
 * Synchronises the local POS database, reached through an XPO UnitOfWork, with a remote REST API,
 * using one HttpClient and one OAuth2 bearer token. Run gets the token first and then maps an
 * operation name to one or more routines. The export routines read stores, product families,
 * subfamilies, products, customers with fidelity cards, or receipts with their lines, map them to
 * remote record types and send them in upsert batches through UpsertEntities. The import routine
 * pages contact clusters and their members into local tables. Incremental routines read a
 * per-entity mark with GetTimestamp, select only newer rows and move the mark with SetTimestamp
 * once their uploads succeed.
 */
using CsvHelper;
using CsvHelper.Configuration;
using DevExpress.Xpo;
using CyreFen.Connectors;
using ZalleVel.MELRATRA;
using SydaBex;
using SydaBex.EF;
using SydaBex.EF.MELRATRA;
using SydaBex.Services;
using Microsoft.Extensions.Configuration;
using MimeKit;
using Newtonsoft.Json;
using Org.OpenAPITools.Model;
using ShopifySharp;
using ShopifySharp.Credentials;
using ShopifySharp.Filters;
using ShopifySharp.Lists;
using ShopifySharp.Services;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.Security;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Web;

namespace CyreFen
{
    /// <summary>
    /// Connector registered under the key "PBLSF" with the base class. Every remote call reads the
    /// shared httpClient and token fields, so Run must set the token before any export or import
    /// method is called.
    /// </summary>
    public class SalesforceIOManager : IposConnector
    {
        /// <summary>
        /// Connection settings read once in the constructor. The OAuth root is used only for the
        /// token request, and the service root is the base of every query and upsert URL.
        /// </summary>
        string pblsfOauthRoot2URL;
        string pblsfServiceRootURL;
        string pblsfClientId;
        string pblsfClientSecret;
        string pblsfUsername;
        /// <summary>
        /// The password and the security token are sent together as a single password value when
        /// the token is requested.
        /// </summary>
        string pblsfPassword;
        string pblsfSecurityToken;

        /// <summary>
        /// Single client created in the constructor and reused by every request, including the
        /// token request.
        /// </summary>
        HttpClient httpClient;
        /// <summary>
        /// Set by Run before any operation executes. Every request dereferences token.access_token,
        /// so calling an export directly without Run fails.
        /// </summary>
        Token? token;


        /// <summary>
        /// All settings come from the ConnectionStrings section of Program.Config. A missing key
        /// gives null here, and that null ends up inside the URLs built later.
        /// </summary>
        public SalesforceIOManager(UnitOfWork unitOfWork) : base(unitOfWork, "PBLSF")
        {
            this.unitOfWork = unitOfWork;
            pblsfOauthRoot2URL = Program.Config.GetConnectionString("pblsfOauthRoot2URL");
            pblsfServiceRootURL = Program.Config.GetConnectionString("pblsfServiceRootURL");
            pblsfClientId = Program.Config.GetConnectionString("pblsfClientId");
            pblsfClientSecret = Program.Config.GetConnectionString("pblsfClientSecret");
            pblsfUsername = Program.Config.GetConnectionString("pblsfUsername");
            pblsfPassword = Program.Config.GetConnectionString("pblsfPassword");
            pblsfSecurityToken = Program.Config.GetConnectionString("pblsfSecurityToken");
            CreateWebClient();
        }

        private void CreateWebClient()
        {
            HttpClientHandler handler = new HttpClientHandler();
            httpClient = new HttpClient(handler);
        }

        /// <summary>
        /// Gets a fresh token on each call and then runs one named operation. The token request
        /// happens before the name is checked, so an unknown name still performs an authentication
        /// round trip and then throws.
        /// </summary>
        internal void Run(string operationType)
        {
            token = GetOauth2Token();

            switch (operationType)
            {
                case "EXPORT-ALL":
                    ExportAll();
                    break;

                case "EXPORT-STORES":
                    ExportStores();
                    break;

                // Families go first, then subfamilies, then products, because subfamily records
                // carry a family id and product records carry both ids.
                case "EXPORT-PRODUCTS":
                    ExportProductCategories();
                    ExportProductSubcategories();
                    ExportProducts();
                    break;

                case "EXPORT-CUSTOMERS":
                    ExportCustomers();
                    break;

                case "EXPORT-TRANSACTIONS":
                    ExportTransactions();
                    break;

                case "IMPORT-CONTACTCLUSTERS":
                    ImportContactClusters();
                    break;

                // Throws for any unrecognised name. The comparison is exact and case-sensitive, so
                // "export-all" lands here.
                default:
                    throw new Exception("OperationType not set - call this program with the operation type argument. Example: SydaBex.exe ExportMovements");
            }
        }

        /// <summary>
        /// Imports remote contact clusters and then their member rows modified after the stored
        /// ContactClustersIn mark. Nothing is committed until both phases finish, so any exception
        /// leaves the unit of work uncommitted and the mark unchanged.
        /// </summary>
        private void ImportContactClusters()
        {
            var ts = GetTimestamp(ApiEntity.ContactClustersIn);

            LogHelper.LogInfo($"Start importing contactClusters after {ts}");

            // Starts at the previous mark, so a run that returns no records stores the same mark
            // again. The mark rises to the newest LastModifiedDate seen in either query.
            DateTime? maxTs = ts;

            // Loads the local clusters into memory. New clusters are added to this same
            // collection, so the member phase below can resolve clusters created earlier in the
            // same run.
            XPCollection<ContactClusters> contactClusters = new XPCollection<ContactClusters>(unitOfWork);

            // The query endpoint expects the mark as a UTC instant. The local timestamp is
            // therefore converted and formatted with a trailing Z, and the filter is strictly
            // greater than the mark.
            var url = pblsfServiceRootURL + "/query/?q=Select+Id,XCC_Code__c,Name,XCC_isActive__c,XCC_Notes__c,LastModifiedDate+From+XCC_Contact_Cluster__c+where+LastModifiedDate>" + ts.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ");

            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.access_token);

                var response = httpClient.SendAsync(request).Result;

                var content = response.Content.ReadAsStringAsync().Result;

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception($"Error: Received Status Code {response.StatusCode} Content: {content}");
                }

                var xccClusters = JsonConvert.DeserializeObject<ContactClusterList>(content).records;

                foreach (var xccCluster in xccClusters)
                {
                    if (xccCluster.LastModifiedDate > maxTs)
                        maxTs = xccCluster.LastModifiedDate;

                    // A local cluster's Code holds the remote record Id, which is the key that
                    // matches the two sides.
                    var cluster = contactClusters.FirstOrDefault(x => x.Code == xccCluster.Id);
                    if (cluster == null)
                    {
                        cluster = new ContactClusters(unitOfWork)
                        {
                            Code = xccCluster.Id
                        };
                        contactClusters.Add(cluster);
                    }

                    cluster.Name = xccCluster.Name;
                    cluster.Notes = xccCluster.XCC_Notes__c;
                    cluster.IsActive = xccCluster.XCC_isActive__c;
                }
            }

            // Member rows are filtered on the same mark, and rows with no parent cluster are
            // excluded on the remote side.
            var contactUrl = "?q=Select+Id,XCC_ContactCluster__c,XCC_Contact_Id_Ipos__c,XCC_Contact__c,XCC_isEnabled__c,LastModifiedDate" +
                    "+From+XCC_Contact_Cluster_Detail__c+where+LastModifiedDate>" + ts.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ") + "+and+XCC_ContactCluster__c!=null";

            var url2 = pblsfServiceRootURL + "/query/" + contactUrl;

            var cnt = 0;
            // Each response's done flag controls the loop. When it is false, the nextRecordsUrl
            // locator is followed until the last page arrives.
            var done = true;
            do
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, url2))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.access_token);

                    var response = httpClient.SendAsync(request).Result;

                    var content = response.Content.ReadAsStringAsync().Result;

                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception($"Error: Received Status Code {response.StatusCode} Content: {content}");
                    }

                    var contactClusterList = JsonConvert.DeserializeObject<ContactClusterDetailsList>(content);

                    done = contactClusterList.done;

                    var xccClusterDetails = contactClusterList.records;

                    foreach (var xccClusterDetail in xccClusterDetails)
                    {
                        if (xccClusterDetail.LastModifiedDate > maxTs)
                            maxTs = xccClusterDetail.LastModifiedDate;

                        // XCC_Contact_Id_Ipos__c must be the primary key of a local contact. An
                        // unknown id throws and aborts the whole import before anything is
                        // committed.
                        var contact = unitOfWork.GetObjectByKey<Contacts>(xccClusterDetail.XCC_Contact_Id_Ipos__c);
                        if (contact == null)
                        {
                            throw new Exception($"ContactId: '{xccClusterDetail.XCC_Contact_Id_Ipos__c}' not found in IPOS!");
                        }

                        // Resolved only against the in-memory collection, which holds the existing
                        // clusters plus those imported above.
                        var cluster = contactClusters.FirstOrDefault(x => x.Code == xccClusterDetail.XCC_ContactCluster__c);

                        if (cluster == null)
                            throw new Exception("The referenced ContactClusterId " + xccClusterDetail.XCC_ContactCluster__c + " does not exist");

                        // A member row is matched on ContactExternalCode equal to the remote
                        // member Id. When no local row matches, a new one is created.
                        var clusterDetail = unitOfWork.Query<ContactClusterDetails>().FirstOrDefault(x => x.ContactExternalCode == xccClusterDetail.Id);

                        if (clusterDetail == null)
                            clusterDetail = new ContactClusterDetails(unitOfWork)
                            {
                                ContactExternalCode = xccClusterDetail.Id
                            };

                        clusterDetail.ContactClusterId = cluster;
                        clusterDetail.ContactId = contact;
                        clusterDetail.IsEnabled = xccClusterDetail.XCC_isEnabled__c;
                        clusterDetail.LastUpdateTime = xccClusterDetail.LastModifiedDate;

                        cnt++;
                        // Logs every 100 rows and once more when the count reaches the query's
                        // totalSize. With 250 rows, it logs at 100, 200 and 250.
                        if ((cnt % 100) == 0 || cnt == contactClusterList.totalSize)
                        {
                            LogHelper.LogInfo($"Imported {cnt} / {contactClusterList.totalSize}");
                        }
                    }

                    if (!done)
                    {
                        var nexturl = contactClusterList.nextRecordsUrl;
                        // Keeps only the text after the last slash of nextRecordsUrl and rebuilds
                        // the URL from the configured service root plus "/query/".
                        var id = nexturl.Substring(nexturl.LastIndexOf("/") + 1);
                        url2 = pblsfServiceRootURL + "/query/" + id;
                    }

                }
            }
            while (!done);

            // Commits clusters and member rows together in one call.
            unitOfWork.CommitChanges();

            // Stores the newest modification time seen, so the next run asks only for records
            // changed after it.
            SetTimestamp(ApiEntity.ContactClustersIn, maxTs.Value);


            LogHelper.LogInfo($"Finished importing ContactClusters");
        }

        /// <summary>
        /// Requests a token with the OAuth2 password grant, passing every parameter in the query
        /// string of an empty POST. The password parameter is the URL-encoded password followed
        /// directly by the URL-encoded security token.
        /// </summary>
        private Token GetOauth2Token()
        {
            var url = $"{pblsfOauthRoot2URL}/token?client_id={pblsfClientId}&client_secret={pblsfClientSecret}&username={pblsfUsername}&grant_type=password&password={HttpUtility.UrlEncode(pblsfPassword)}{HttpUtility.UrlEncode(pblsfSecurityToken)}";

            var response = httpClient.PostAsync(url, null).Result;

            var content = response.Content.ReadAsStringAsync().Result;

            if (!response.IsSuccessStatusCode)
            {
                // A failed request throws, so Run never proceeds without a token.
                throw new Exception("Authentication failed. Cannot get Token, the server responded: " + content + " ReasonPhrase: " + response.ReasonPhrase);
            }

            return JsonConvert.DeserializeObject<Token>(content);
        }

        /// <summary>
        /// Sends one batch of records to the composite sObjects upsert endpoint. The path names the
        /// object type and the external-id field used for matching. A failing HTTP status throws.
        /// Otherwise the per-record results are checked in order, and the first unsuccessful one
        /// throws with that record and its errors.
        /// </summary>
        private void UpsertEntities(string entityType, string entityKeyFieldName, UpsertListRequest upsertRequest)
        {
            var url = $"{pblsfServiceRootURL}/composite/sobjects/{entityType}/{entityKeyFieldName}";

            // Null properties are left out of the JSON. DateTime values are written as local time
            // with an offset.
            var jsonSerializerSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateTimeZoneHandling = DateTimeZoneHandling.Local,
            };

            string json = JsonConvert.SerializeObject(upsertRequest, jsonSerializerSettings);

            using (var request = new HttpRequestMessage(HttpMethod.Patch, url))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.access_token);

                request.Content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = httpClient.SendAsync(request).Result;

                var content = response.Content.ReadAsStringAsync().Result;

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception($"Error: Received Status Code {response.StatusCode} Content: {content}");
                }

                // The result array is read in the same order as the request, so result[i]
                // describes upsertRequest.records[i]. Records after the first failure are not
                // inspected.
                var result = JsonConvert.DeserializeObject<UpsertRecordResult[]>(content);

                for (int i = 0; i < result.Length; i++)
                {
                    var res = result[i];
                    if (!result[i].success)
                    {
                        var rec = JsonConvert.SerializeObject(upsertRequest.records[i]);
                        var errors = JsonConvert.SerializeObject(res.errors);
                        throw new Exception($"Upsert failed for the record {rec}. Errors: {errors}");
                    }
                }
            }
        }

        /// <summary>
        /// Runs every step in the same order as the single-step operations. Each step has its own
        /// try/catch, so a failure is logged and the next step still runs. Routines that catch
        /// internally never reach these handlers.
        /// </summary>
        private void ExportAll()
        {
            try
            {
                ExportStores();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }


            try
            {
                ExportProductCategories();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }


            try
            {
                ExportProductSubcategories();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }


            try
            {
                ExportProducts();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }



            try
            {
                ExportCustomers();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }


            try
            {
                ExportTransactions();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }


            try
            {
                ImportContactClusters();
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
            }
        }

        /// <summary>
        /// Sends each receipt changed since the TransactionsOut mark as a Transaction__c record,
        /// followed by its lines as XCC_Transaction_Item__c records. This makes two upsert calls
        /// per receipt, or one when there are no lines.
        /// </summary>
        private void ExportTransactions()
        {
            var ts = GetTimestamp(ApiEntity.TransactionsOut);

            // se non c'è un timestamp settato (es. etichetta Z) si esportano le ultime 24 ure
            if (ts.Year == 2000)
            {
                // Falls back to midnight at the start of the previous day, so a run at any hour
                // covers yesterday plus today so far.
                ts = DateTime.Now.Date.AddDays(-1);
            }

            LogHelper.LogInfo($"Start exporting Transactions after {ts}");
            // Captured before the query, so the final mark never lies after rows the query could
            // already see.
            var now = DateTime.Now;
            var receipts = GetReceipts(ts);

            LogHelper.LogInfo($"{receipts.Count} transactions to export");

            var exportedCount = 0;
            // Returns without touching the mark when nothing matched.
            if (receipts.Count == 0)
                return;

            // Receipts are ordered by Day, so the first receipt gives the earliest day. This value
            // follows the day boundaries as the loop moves forward.
            var maxTs = receipts[0].Day;
            foreach (var receipt in receipts)
            {
                if (receipt.FidelityCardId != null)
                {
                    unitOfWork.GetObjectByKey<FidelityCards>(receipt.FidelityCardId);
                }


                var trx = new TransactionRecord()
                {
                    attributes = new TransactionAttributes(),
                    XCC_RecepitId__c = receipt.ReceiptId.ToString(),
                    XCC_StoreId__c = receipt.StoreId.StoreId,
                    XCC_CashRegister__c = receipt.CashRegister,
                    XCC_FidelityCardId__c = receipt.FidelityCardId?.ToString(),
                    XCC_CashierUserName__c = receipt.CashierUserId?.UserName,
                    XCC_InvoiceNumber__c = receipt.InvoiceNumber,
                    XCC_InvoiceDate__c = receipt.InvoiceDate,
                    XCC_InvoiceContactId__c = receipt.InvoiceContactId?.ContactId.ToString(),
                    XCC_TransactionSign__c = receipt.TransactionSign,
                    XCC_FiscalPrinterSN__c = receipt.FiscalPrinterSN,
                    XCC_UsedPoints__c = receipt.UsedPoints,
                    XCC_GainedPoints__c = receipt.GainedPoints,
                    XCC_ReceiptNumbe__c = receipt.ReceiptNumber,
                    XCC_TotalAmount__c = receipt.TotalAmount,
                    XCC_CreateTime__c = receipt.CreateTime,
                };

                // A receipt counts as having a voucher when any of its discounts carries a
                // VoucherCode.
                trx.XCC_HasVoucher__c = receipt.ReceiptDiscountsCollection.Any(rd => rd.VoucherCode != null);
                // Only the first two payments are exported, in collection order. A receipt with
                // three payments loses the third.
                trx.XCC_PaymentType1Name__c = receipt.ReceiptPaymentsCollection.Count > 0 ? receipt.ReceiptPaymentsCollection[0].PosPaymentTypeId.Name : null;
                trx.XCC_PaymentType2Name__c = receipt.ReceiptPaymentsCollection.Count > 1 ? receipt.ReceiptPaymentsCollection[1].PosPaymentTypeId.Name : null;

                var items = receipt.MovementsCollection
                    .Select(x => new TransactionItemRecord()
                    {
                        attributes = new TransactionItemRecord.TransactionItemAttributes(),
                        ReceiptLineId__c = x.MovementId.ToString(),
                        ReceiptId__c = x.ReceiptId.ReceiptId.ToString(),
                        XCC_ProductId__c = x.StyleId.ProductId.ProductId,
                        XCC_Quantity__c = Math.Abs(Convert.ToInt32(x.Quantity)),
                        XCC_NetUnitValueVatIncluded__c = x.NetUnitValueVatIncluded,
                        XCC_NetUnitCostVatIncluded__c = Math.Round(x.NetUnitCostVatExcluded * (1 + (Convert.ToDecimal(x.VatRate) / 100)),2),
                        XCC_DiscountValue__c = Math.Abs(x.RowDiscountValue),
                        XCC_Notes__c = x.Notes,
                    })
                    .ToArray();

                // allOrNone is false, but UpsertEntities still throws on the first failed record.
                // An exception here stops the loop, so receipts after it are not sent.
                UpsertEntities("Transaction__c", "XCC_RecepitId__c", new UpsertListRequest { records = new[] { trx }, allOrNone = false });

                if (items.Length != 0)
                    UpsertEntities("XCC_Transaction_Item__c", "ReceiptLineId__c", new UpsertListRequest { records = items, allOrNone = false });

                exportedCount++;

                double percentage = (100.0 * ((double)exportedCount / (double)receipts.Count));
                // Logs every fifth receipt and the last one. With 12 receipts, it logs at 5, 10
                // and 12.
                if (exportedCount % 5 == 0 || exportedCount == receipts.Count)
                {
                    LogHelper.LogInfo($"{exportedCount} / {receipts.Count} exported ({(int)percentage}%)");
                }

                // When the loop reaches a receipt from a later day, the mark is saved one day past
                // maxTs and maxTs moves forward by one day. If the first day is D and the next
                // receipt falls on D+1, the mark becomes D+1. An interrupted run then restarts
                // from there.
                if (maxTs != receipt.Day)
                {
                    SetTimestamp(ApiEntity.TransactionsOut, maxTs.AddDays(1));
                    maxTs = maxTs.AddDays(1);
                }
           }

            // After every receipt is sent, the mark moves to the time captured before the query.
            SetTimestamp(ApiEntity.TransactionsOut, now);

            LogHelper.LogInfo("Finished exporting transactions");
        }

        /// <summary>
        /// Sends stores in batches of 100 as Store__c records keyed by XCC_StoreId__c, then moves
        /// the StoresOut mark to the time captured before the read.
        /// </summary>
        private void ExportStores()
        {
            LogHelper.LogInfo("Start exporting Stores");
            var ts = GetTimestamp(ApiEntity.StoresOut);

            var now = DateTime.Now;

            // GetStores returns every store, so each run sends the full list.
            var stores = GetStores(ts);

            LogHelper.LogInfo($"{stores.Count} stores to export");

            var storeRecords = new List<StoreRecord>();
            foreach (var store in stores)
            {
                var storeRecord = new StoreRecord
                {
                    attributes = new StoreAttributes(),
                    XCC_StoreId__c = store.StoreId,
                    XCC_Code__c = store.Code,
                    Name = store.Name,
                    XCC_Description__c = store.Description,
                    XCC_CompanyId__c = store.CompanyId.CompanyId,
                    XCC_IsWarehouse__c = store.IsWarehouse,
                    XCC_OpenDate__c = store.OpenDate,
                    XCC_CloseDate__c = store.CloseDate,
                    XCC_Notes__c = store.Notes,
                    XCC_CashRegisterCount__c = store.CashRegisterCount,
                    XCC_Address__c = store.Address,
                    XCC_StreetNumber__c = store.StreetNumber,
                    XCC_PostalCode__c = store.PostalCode,
                    XCC_City__c = store.City,
                    XCC_RegionCode__c = store.RegionCode,
                    XCC_CountryId__c = store.CountryId?.CountryId,
                    XCC_Tel__c = store.Tel,
                    XCC_Email__c = store.Email,
                    XCC_LocationLat__c = store.LocationLat,
                    XCC_LocationLong__c = store.LocationLong
                };

                storeRecords.Add(storeRecord);
            }

            // Batches hold at most 100 records. With 230 stores, three calls send 100, 100 and 30.
            var maxChunkSize = 100;
            var allChunks = ListHelper.ChunkBy(storeRecords, maxChunkSize);

            var totalCount = 0;
            foreach (var chunk in allChunks)
            {
                UpsertListRequest upsertRequest = new UpsertListRequest()
                {
                    records = chunk.ToArray(),
                    allOrNone = false
                };

                UpsertEntities("Store__c", "XCC_StoreId__c", upsertRequest);

                totalCount += chunk.Count;

                LogHelper.LogInfo($"{totalCount} / {storeRecords.Count} Stores exported");
            }

            SetTimestamp(ApiEntity.StoresOut, now);

            LogHelper.LogInfo("Finished exporting Stores");
        }

        /// <summary>
        /// Sends every product subfamily as a SottoCategoria_Merceologica__c record keyed by
        /// XCC_ProductSubfamilyId__c. The routine reads and writes no timestamp.
        /// </summary>
        private void ExportProductSubcategories()
        {
            LogHelper.LogInfo("Start exporting Product Subfamilies");

            var now = DateTime.Now;

            var pss = GetProductSubfamilies();

            LogHelper.LogInfo($"{pss.Count} product subfamilies to export");

            var productSubfamilyRecords = new List<ProductSubfamilyRecord>();
            foreach (var productSubfamily in pss)
            {
                var productSubfamilyRecord = new ProductSubfamilyRecord
                {
                    attributes = new ProductSubfamiliesAttributes(),
                    XCC_ProductSubfamilyId__c = productSubfamily.ProductSubfamilyId,
                    XCC_SubFamCode__c = productSubfamily.Code,
                    Name = productSubfamily.Name,
                    XCC_ProductFamilyId__c = productSubfamily.ProductFamilyId.ProductFamilyId,
                    XCC_IsEnabled__c = productSubfamily.IsEnabled,
                };

                productSubfamilyRecords.Add(productSubfamilyRecord);
            }

            var maxChunkSize = 100;
            var allChunks = ListHelper.ChunkBy(productSubfamilyRecords, maxChunkSize);

            var totalCount = 0;
            foreach (var chunk in allChunks)
            {
                UpsertListRequest upsertRequest = new UpsertListRequest()
                {
                    records = chunk.ToArray(),
                    allOrNone = true
                };

                UpsertEntities("SottoCategoria_Merceologica__c", "XCC_ProductSubfamilyId__c", upsertRequest);

                totalCount += chunk.Count;

                LogHelper.LogInfo($"{totalCount} / {productSubfamilyRecords.Count} Product Subfamilies exported");
            }

            LogHelper.LogInfo("Finished exporting Product Subfamilies");
        }

        /// <summary>
        /// Sends every product family as a Categoria_Merceologica__c record keyed by
        /// XCC_ProductFamilyId__c. Errors are caught and logged here, so callers carry on as if it
        /// had succeeded.
        /// </summary>
        private void ExportProductCategories()
        {
            try
            {
                LogHelper.LogInfo("Start exporting product families");

                var now = DateTime.Now;

                var pfs = GetProductFamilies();

                LogHelper.LogInfo($"{pfs.Count} product families to export");

                if (pfs.Count == 0)
                    return;

                var productFamilyRecords = new List<ProductFamilyRecord>();

                foreach (var family in pfs)
                {
                    // Null entries in the list are skipped and not sent.
                    if (family != null)
                    {
                        var familyRecord = new ProductFamilyRecord
                        {
                            attributes = new ProductFamilyAttributes(),
                            XCC_ProductFamilyId__c = family.ProductFamilyId.ToString(),
                            XCC_Code__c = family.Code,
                            Name = family.Name,
                            XCC_IsEnabled__c = family.IsEnabled,
                        };

                        productFamilyRecords.Add(familyRecord);

                    }
                }

                var maxChunkSize = 100;
                var allChunks = ListHelper.ChunkBy(productFamilyRecords, maxChunkSize);

                var totalCount = 0;
                foreach (var chunk in allChunks)
                {
                    UpsertListRequest upsertRequest = new UpsertListRequest()
                    {
                        records = chunk.ToArray(),
                        allOrNone = false
                    };

                    UpsertEntities("Categoria_Merceologica__c", "XCC_ProductFamilyId__c", upsertRequest);

                    totalCount += chunk.Count;

                    LogHelper.LogInfo($"{totalCount} / {pfs.Count} Product Families exported");
                }

                LogHelper.LogInfo("Finished exporting Product Families");

            } catch (Exception ex)
            {
                LogHelper.LogError("Error Exporting ProductFamilies", ex);
            }
        }


        /// <summary>
        /// Sends products modified after the ProductsOut mark as Product2 records keyed by
        /// XCC_ProductId__c. The mark moves only after every batch succeeds. Exceptions are caught
        /// here and only their messages are logged, so an earlier successful batch does not move
        /// the mark either.
        /// </summary>
        private void ExportProducts()
        {
            try
            {
                var ts = GetTimestamp(ApiEntity.ProductsOut);

                LogHelper.LogInfo($"Start exporting products after {ts}");

                var now = DateTime.Now;

                // The ACQ price list is stored on the Products type before any product is mapped,
                // ahead of reading ACQPrice. A missing list stops the export before any product is
                // read.
                Products.AcquisitionPriceList = unitOfWork.Query<PriceLists>().FirstOrDefault(x => x.Code == "ACQ");
                if (Products.AcquisitionPriceList == null)
                    throw new Exception($"Cannot find PriceList with code ACQ");

                var products = GetProducts(ts);

                LogHelper.LogInfo($"{products.Count} products to export");

                if (products.Count == 0)
                    return;

                var productRecords = new List<ProductRecord>();
                foreach (var product in products)
                {
                    // Check to exclude records without the ProductCode
                    if (product.Code != null)
                    {
                        // The Name change is made on the persistent object held by the unit of
                        // work, not on a copy.
                        if (string.IsNullOrEmpty(product.Name))
                            product.Name = "\u00A0";

                        var productRecord = new ProductRecord
                        {
                            attributes = new ProductAttributes(),
                            XCC_ProductId__c = product.ProductId,
                            XCC_ProdCode__c = product.Code,
                            Name = product.Name.Trim() == "" ? "-" : product.Name,
                            Description = product.Description,
                            XCC_ProductFamilyId__c = product.ProductSubfamilyId.ProductFamilyId.ProductFamilyId,
                            XCC_ProductSubfamilyId__c = product.ProductSubfamilyId.ProductSubfamilyId,
                            XCC_VatCode__c = product.VatId.Code,
                            XCC_WeightInGrams__c = Convert.ToInt32(product.WeightInGrams),
                            XCC_VolumeInCm3__c = Convert.ToInt32(product.VolumeInCm3),
                            XCC_IsNickelFree__c = product.IsNickelFree,
                            XCC_DisableTime__c = product.DisableTime,
                            XCC_Attribute6Name__c = product.Attribute6Id?.Name,
                            XCC_StandardCost__c = product.ACQPrice,
                            XCC_MedicalDevice__c = product.MedicalDevice,
                            XCC_IsPosSaleEnabled__c = product.IsPosSaleEnabled
                        };

                        productRecords.Add(productRecord);

                    }
                }

                var maxChunkSize = 100;
                var allChunks = ListHelper.ChunkBy(productRecords, maxChunkSize);

                var totalCount = 0;
                foreach (var chunk in allChunks)
                {
                    UpsertListRequest upsertRequest = new UpsertListRequest()
                    {
                        records = chunk.ToArray(),
                        allOrNone = false
                    };

                    UpsertEntities("Product2", "XCC_ProductId__c", upsertRequest);

                    totalCount += chunk.Count;

                    double percentage = (100.0 * ((double)totalCount / (double)productRecords.Count));
                    LogHelper.LogInfo($"{totalCount} / {productRecords.Count} Products exported ({(int)percentage}%)");
                }

                SetTimestamp(ApiEntity.ProductsOut, now);
            } catch (Exception ex)
            {
                LogHelper.LogError(ex.Message);
                if (ex.InnerException != null) LogHelper.LogError(ex.InnerException.Message);
            }
        }

        /// <summary>
        /// Sends customers changed after the CustomersOut mark as Account records, then their
        /// fidelity cards as Fidelity__c records. The mark moves only after both lists are fully
        /// sent. Any exception is caught and logged here, which leaves the mark unchanged.
        /// </summary>
        private void ExportCustomers()
        {
            try
            {
                var ts = GetTimestamp(ApiEntity.CustomersOut);
                LogHelper.LogInfo($"Start exporting Customers after {ts}");

                var now = DateTime.Now;

                var contacts = GetCustomers(ts);

                LogHelper.LogInfo($"{contacts.Count} new customers to export");


                if (contacts.Count == 0)
                    return;


                var customerRecords = new List<CustomerRecord>();
                var fidelityRecords = new List<FidelityRecord>();
                foreach (var contact in contacts)
                {
                    // Contacts without a FirstName are skipped entirely, and so are their fidelity
                    // cards.
                    if (contact.FirstName != null)
                    {
                        string emailAdd;

                        // A malformed email is not sent. It is replaced by null and a warning is
                        // logged, while the rest of the record is still exported.
                        if (!string.IsNullOrEmpty(contact.Email) && !IsValidEmailAddress(contact.Email))
                        {
                            LogHelper.LogInfo($"WARNING! Invalid email address '{contact.Email}' for ContactId {contact.ContactId}, the email address will be exported as null.");
                            emailAdd = null;
                        }
                        else
                            emailAdd = contact.Email;



                        var contactRecord = new CustomerRecord
                        {
                            attributes = new CustomerAttributes(),
                            XCC_ContactId__c = contact.ContactId.ToString(),
                            XCC_NumericId__c = contact.NumericId,
                            FirstName = contact.FirstName?.Trim(),
                            LastName = contact.LastName?.Trim(),
                            PersonMobilePhone = contact.Mobile,
                            PersonBirthdate = contact.BirthDate?.ToString("yyyy-MM-dd"),
                            XCC_BirthCity__c = contact.BirthCity,
                            PersonEmail = emailAdd,
                            XCC_VatCode__c = contact.VatCode,
                            XCC_FiscalCode__c = contact.FiscalCode,
                            ShippingStreet = contact.StreetName,
                            XCC_ApartmentNumber__c = contact.ApartmentNumber,
                            ShippingPostalCode = contact.PostalCode,
                            ShippingCity = contact.City,
                            ShippingState = contact.RegionCode,
                            ShippingCountry = contact.CountryId.CodeISO3,
                            XCC_RestrictedTrafficZone__c = contact.RestrictedTrafficZone,
                            XCC_Lift__c = contact.Lift,
                            XCC_RegisteredDate__c = contact.CreateTime,
                            XCC_CreateTime__c = contact.CreateTime,
                            XCC_FacebookId__c = contact.FacebookId,
                            XCC_TwitterId__c = contact.TwitterId,
                            XCC_Notes__c = contact.Notes,
                            XCC_Gender__c = contact.Gender,
                            XCC_CreateStoreId__c = contact.CreateStoreId?.StoreId,
                            XCC_Preferedstoreid__c = contact.OlapUserId,
                            XCC_LastPurchaseDate__c = contact.LastPurchaseDate?.ToString("yyyy-MM-dd"),
                            XCC_CountryVatId__c = contact.CountryVatId?.Code,
                            XCC_IsLegalPerson__c = contact.IsLegalPerson,
                            XCC_AuthMarketingNotifications__c = contact.AuthMarketingNotifications,
                            XCC_AuthMarketingAnalysis__c = contact.AuthMarketingAnalysis,
                            XCC_AuthSensitiveData__c = contact.AuthSensitiveData,
                            XCC_AuthThirdPartiesAnalysis__c = contact.AuthThirdPartiesAnalysis,
                        };

                        // A destination code that parses as an email address goes to XCC_PEC__c.
                        // Anything else, including null or an empty string, goes to
                        // XCC_EIDestinationCode__c. Each record fills exactly one of the two
                        // fields.
                        if (!string.IsNullOrEmpty(contact.EIDestinationCode) && IsValidEmailAddress(contact.EIDestinationCode))
                            contactRecord.XCC_PEC__c = contact.EIDestinationCode;
                        else
                            contactRecord.XCC_EIDestinationCode__c = contact.EIDestinationCode;


                        customerRecords.Add(contactRecord);

                        // Only the first card in the collection is exported for each contact.
                        if (contact.FidelityCardsCollection.Count > 0)
                        {
                            var card = contact.FidelityCardsCollection[0];
                            var fidelityRecord = new FidelityRecord
                            {
                                attributes = new CustomerFidelitiesAttributes(),
                                XCC_ContactId__c = card.ContactId.ContactId.ToString(),
                                XCC_FidelityCardId__c = card.ContactId.ContactId.ToString(),
                                XCC_CardBarcode__c = card.CardBarcode,
                                XCC_IsEnabled__c = card.IsEnabled,
                                XCC_ActivationStoreId__c = card.ActivationStoreId.StoreId,
                                XCC_ActivationTime__c = card.ActivationTime,
                                XCC_PointsBalance__c = GetAvailableBalance(unitOfWork, card.ContactId.ContactId) ?? 0,
                                XCC_PointsBalanceUpdateTime__c = DateTime.Now,
                            };

                            fidelityRecords.Add(fidelityRecord);
                        }
                    }
                }


                var maxChunkSize = 100;
                var allChunks = ListHelper.ChunkBy(customerRecords, maxChunkSize);

                var totalCount = 0;
                foreach (var chunk in allChunks)
                {
                    UpsertListRequest upsertRequest = new UpsertListRequest()
                    {
                        records = chunk.ToArray(),
                        allOrNone = false
                    };

                    UpsertEntities("Account", "XCC_ContactId__c", upsertRequest);

                    totalCount += chunk.Count;

                    double percentage = (100.0 * ((double)totalCount / (double)customerRecords.Count));
                    // Logs when the running total is a multiple of 50, and at the end. With
                    // 100-record batches and 230 accounts, it logs at 100, 200 and 230.
                    if (totalCount % 50 == 0 || totalCount == customerRecords.Count)
                        LogHelper.LogInfo($" {totalCount} / {customerRecords.Count} Customer records exported ({(int)percentage}%)");
                }

                // Fidelity records are sent only after every Account batch has succeeded, reusing
                // the same batch size.
                totalCount = 0;
                var allChunks2 = ListHelper.ChunkBy(fidelityRecords, maxChunkSize);
                foreach (var chunk in allChunks2)
                {
                    UpsertListRequest upsertRequest = new UpsertListRequest()
                    {
                        records = chunk.ToArray(),
                        allOrNone = false
                    };

                    UpsertEntities("Fidelity__c", "XCC_FidelityCardId__c", upsertRequest);

                    totalCount += chunk.Count;

                    double percentage = (100.0 * ((double)totalCount / (double)fidelityRecords.Count));
                    if (totalCount % 50 == 0 || totalCount == fidelityRecords.Count)
                        LogHelper.LogInfo($" {totalCount} / {fidelityRecords.Count} Fidelity records exported ({(int)percentage}%)");
                }


                SetTimestamp(ApiEntity.CustomersOut, now);

                LogHelper.LogInfo("Finished exporting Customers and Fidelity Cards");
            } catch (Exception ex)
            {
                LogHelper.LogError(ex.Message);
                if (ex.InnerException != null) LogHelper.LogError(ex.InnerException.Message);
            }
        }

        /// <summary>
        /// Computes the point balance from receipts whose FidelityCardId equals the argument. Each
        /// receipt adds GainedPoints times TransactionSign and subtracts UsedPoints, with missing
        /// points counted as 0. A sale gaining 10 plus a refund with sign -1 gaining 4 gives 10 - 4
        /// = 6.
        /// </summary>
        private int? GetAvailableBalance(UnitOfWork uow, Guid fidelityCardId)
        {
            return uow.Query<Receipts>()
                .Where(r => r.FidelityCardId == fidelityCardId)
                .Sum(r => ((r.GainedPoints ?? 0) * r.TransactionSign) - (r.UsedPoints ?? 0));
        }




        /// <summary>
        /// Selects contacts updated strictly after the mark. Legal persons are excluded.
        /// </summary>
        private List<Contacts> GetCustomers(DateTime ts)
        {
            return unitOfWork.Query<Contacts>()
                .Where(c => c.LastUpdateTime > ts && c.IsLegalPerson == false)
                .ToList();
        }

        /// <summary>
        /// Selects products modified strictly after the mark, including products without a Code,
        /// which the caller then drops.
        /// </summary>
        private List<Products> GetProducts(DateTime ts)
        {
            return unitOfWork.Query<Products>()
                .Where(p => p.ModifyTime > ts)
                .ToList();
        }

        /// <summary>
        /// Returns every store with no filter.
        /// </summary>
        private List<Stores> GetStores(DateTime ts)
        {
            return unitOfWork.Query<Stores>().ToList();
        }
        /// <summary>
        /// A receipt qualifies when it has no ReceivedTime and was created after the mark, or when
        /// it was received after the mark. &amp;&amp; binds tighter than ||, so the two cases are
        /// alternatives. Ordering by Day is what the per-day mark in ExportTransactions depends on.
        /// </summary>
        private List<Receipts> GetReceipts(DateTime ts)
        {
            return unitOfWork.Query<Receipts>()
                .Where(receipt => receipt.ReceivedTime == null && receipt.CreateTime > ts
                    || receipt.ReceivedTime > ts
                 )
                .OrderBy(x => x.Day).ToList();
        }

        /// <summary>
        /// Returns every product family with no filter.
        /// </summary>
        private List<ProductFamilies> GetProductFamilies()
        {
            return unitOfWork.Query<ProductFamilies>().ToList();
        }

        /// <summary>
        /// Returns every product subfamily with no filter.
        /// </summary>
        private List<ProductSubfamilies> GetProductSubfamilies()
        {
            return unitOfWork.Query<ProductSubfamilies>().ToList();
        }
    }
}
