/*
 * Reads vendor rows from files in the connector's DradarenFiles folder, asks a remote purchase
 * order service for orders past each row's last recorded id, and reconciles each returned order
 * with local IcPOs records. ReadDradarenFile runs first for each file and returns only rows whose
 * service call succeeded with a nonzero count. ProcessDradarenPOs then cancels, creates or
 * re-posts orders through the REST API and logs one IcPORecent row per processed entry. Along the
 * way it sets the shared TableName, schema and systemSchema members. ParseRow stands apart and
 * turns one comma-separated row into a seven-value tuple.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static ZalleVel.XpoDefault;
using ZalleVel;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Globalization;

namespace CyreFen.Connectors.Dradaren
{
    public class DRADARENFileManager : IposConnector
    {
        /// <summary>
        /// Because one try covers the whole run, any exception stops processing of every remaining
        /// file and entry, and only the exception text is written to standard error.
        /// </summary>
        public async Task ProcessDradarenPOs()
        {
            try
            {
                // Every file in DradarenFiles except those ending in .did is read as a vendor
                // list.
                string directory = applicationOptions.ConnectorFolder + "\\DradarenFiles";
                // GetFiles lists only the top level of the folder, and a missing folder throws
                // straight into the outer catch.
                string[] files = Directory.GetFiles(directory);
                // TableName is later passed to ApiTest and GetConfig, so it must be set before the
                // loop.
                TableName = "Dradaren";

                using HttpClient client = new HttpClient();
                // Default headers go on every request this client sends, including the POSTs
                // further down.
                client.DefaultRequestHeaders.Add("Accept", "application/xml");
                client.DefaultRequestHeaders.Add("ApiKey", ApiKey);

                foreach (var file in files)
                {
                    if (file.EndsWith(".did"))
                        continue;

                    // A null result means reading the file failed, so that file is skipped; an
                    // empty list simply yields no iterations.
                    List<aj<string, string, int>> lines = await ReadDradarenFile(file);

                    if (lines == null)
                        continue;

                    foreach (var line in lines)
                    {
                        // c5n serves both as the filename for ApiTest and as the poId written to
                        // IcPORecent at the end.
                        string filename = line.c5n;
                        string query = $"select * from IcPOs where Filename = '{filename?.Replace("'", "''")}'";

                        // Both schemas are fetched again for each entry; GetStringAsync throws on
                        // a non-success status, which ends the run.
                        schema = await client.GetStringAsync($"{ApiUrl}/schemas");
                        systemSchema = await client.GetStringAsync($"{ApiUrl}/system/schema");
                        string jsonString = "";

                        // jsonString is fetched only when the processor's ApiTest returns false;
                        // otherwise it stays empty and the entry gets no IcPORecent row.
                        if (!await xpoApiConnectorProcessor.ApiTest(TableName, filename, applicationOptions.ConnectorLocation))
                            jsonString = await ApiTest(filename);

                        if (!string.IsNullOrEmpty(jsonString))
                        {
                            JObject jsonResult = JObject.Parse(jsonString);
                            // If either key is missing, the indexer returns null and the next
                            // access throws, ending the run.
                            List<JToken> token = jsonResult["ListOfPurchaseOrders"]["PurchaseOrders"].ToList();
                            // Starting from spr means an empty order list still records spr as the
                            // last index.
                            string lastIndex = line.spr.ToString();

                            foreach (var item in token)
                            {
                                string dradarenId = item["PO_ID"].ToString();
                                string dradarenTransId = item["PACKAGING_TRANSACTION_ID"].ToString();
                                int id = Int32.Parse((string)item["PO_ID"]);
                                // lastIndex is overwritten on each item, so it ends as the larger
                                // of spr and the last item's id; with spr 120 and items 130 then
                                // 125 it ends as "125".
                                int finalIndex = line.spr > id ? line.spr : id;
                                lastIndex = finalIndex.ToString();

                                query = $"select * from IcPOs where dradarenPoId = '{dradarenId.Replace("'", "''")}'";
                                List<IcPOs> pos = await xpoApiConnectorProcessor.GetIcpos(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query, Fields.IcPOItemSelect);

                                // With no matching local PO the lookup uses id 0.
                                query = $"select * from IcPOPDdocument where opdDocDocId = {pos.FirstOrDefault()?.id ?? 0}";
                                List<IcPOPDDocument> pd = await xpoApiConnectorProcessor.GetDPO(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query);

                                string uomId = null;
                                Config configUom = new Config();
                                if (item["UOM"] is not null)
                                {
                                    configUom = await xpoApiConnectorProcessor.GetConfig(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, item["UOM"].ToString(), TableName);
                                    uomId = configUom.configUom;
                                }                                

                                // An order is treated as cancelled if there is no local PO, the
                                // local PO is already CANCELLED, or its id is below spr. An
                                // existing PO is then marked CANCELLED and pushed, and its PD
                                // documents are pushed only if any exist. continue skips all
                                // posting for that order.
                                if (pos.FirstOrDefault() == null || pos.FirstOrDefault().poStatus == "CANCELLED" || Int32.Parse((string)item["PO_ID"]) < line.spr)
                                {
                                    if (pos.FirstOrDefault() != null)
                                    {
                                        pos.FirstOrDefault().poStatus = "CANCELLED";
                                        pos =  await xpoApiConnectorProcessor.UpdateIcpos(applicationOptions, pos);
                                        if (pd.Count > 0)
                                        {
                                            pd = await xpoApiConnectorProcessor.UpdateIcpOpDdocument(applicationOptions, pd);
                                        }
                                    }
                                    continue;
                                }
                                // Past the cancel check a local PO exists, so this posts again
                                // when the local status is PENDING PAYMENT or READY TO SHIP and
                                // the remote STATUS differs.
                                if ((pos.FirstOrDefault() == null && int.Parse((string)item["PO_ID"]) > line.spr) || (pos.FirstOrDefault() != null && ((pos.FirstOrDefault().poStatus == "PENDING PAYMENT" || pos.FirstOrDefault().poStatus == "READY TO SHIP") && item["STATUS"].ToString() != pos.FirstOrDefault().poStatus)))
                                {
                                    // The task count adds PD documents only when some exist: one
                                    // PO and two documents give 3.
                                    int taskCount = pd.Count > 0 ? pos.Count + pd.Count : pos.Count;
                                    // Add appends rather than replaces, and the header then stays
                                    // on the client for every later request in this run.
                                    client.DefaultRequestHeaders.Add("Return-task", "true");
                                    string response = await client.PostAsync($"{ApiUrl}/db/poitem", new StringContent(await xpoApiConnectorProcessor.BuildPOItem(schema, item, id, taskCount), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                                    // MonitorRequest's result is parsed as the new PO id, and pos
                                    // is reloaded by that id so the FILLED check below sees the
                                    // new record.
                                    int newPoId = Int32.Parse(MonitorRequest(response));
                                    query = "select * from IcPOs where id = " + newPoId;
                                    pos = await xpoApiConnectorProcessor.GetIcpos(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query, Fields.IcPOItemSelect);
                                    if (pd.Count > 0)
                                    {
                                        // A PD document is posted only when the order already had
                                        // one, and it is linked to the newly returned PO id.
                                        response = await client.PostAsync($"{ApiUrl}/db/popddocument", new StringContent(await xpoApiConnectorProcessor.BuildPoPdDocument(schema, item, newPoId, pos.FirstOrDefault(), taskCount), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                                        query = "select * from IcPOPDDocument where opdDocId = " + Int32.Parse(MonitorRequest(response), CultureInfo.InvariantCulture);
                                        pd = await xpoApiConnectorProcessor.GetDPO(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query);
                                    }
                                }

                                // This check runs after any repost above, on the reloaded PO. A
                                // local FILLED order whose remote status is neither DELIVERED nor
                                // CREDIT is posted again, with the current local PO passed to
                                // BuildPOItem.
                                if (pos.FirstOrDefault().poStatus == "FILLED" && (item["STATUS"].ToString() != "DELIVERED" && item["STATUS"].ToString() != "CREDIT"))
                                {
                                    int taskCount = pd.Count > 0 ? pos.Count + pd.Count : pos.Count;
                                    client.DefaultRequestHeaders.Add("Return-task", "true");
                                    string response = await client.PostAsync($"{ApiUrl}/db/poitem", new StringContent(await xpoApiConnectorProcessor.BuildPOItem(schema, item, id, taskCount, pos.FirstOrDefault()), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                                    int newPoId = Int32.Parse(MonitorRequest(response));
                                    query = "select * from IcPOs where id = " + newPoId;
                                    pos = await xpoApiConnectorProcessor.GetIcpos(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query, Fields.IcPOItemSelect);
                                    if (pd.Count > 0)
                                    {
                                        response = await client.PostAsync($"{ApiUrl}/db/popddocument", new StringContent(await xpoApiConnectorProcessor.BuildPoPdDocument(schema, item, newPoId, pos.FirstOrDefault()), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync();
                                        query = "select * from IcPOPDDocument where opdDocId = " + Int32.Parse(MonitorRequest(response), CultureInfo.InvariantCulture);
                                        pd = await xpoApiConnectorProcessor.GetDPO(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query);
                                    }
                                }
                            }

                            // One row is added per entry that returned JSON. The time is local and
                            // in the sortable "s" pattern, and notes holds lastIndex.
                            await xpoApiConnectorProcessor.Update(applicationOptions.ConnectorLocation, "insert into IcPORecent (poId, date, notes) values('" + line.c5n?.Replace("'", "''") + "', '" + DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + "', '" + lastIndex + "')");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await Console.Error.WriteLineAsync(ex.ToString());
            }
        }

        /// <summary>
        /// Returns one entry per non-empty row whose service query succeeded with a nonzero count;
        /// any exception discards the whole file and returns null.
        /// </summary>
        private async Task<List<aj<string, string, int>>> ReadDradarenFile(string file)
        {
            try
            {
                List<aj<string, string, int>> retList = new();
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Add("Authorization", "Bearer <API_TOKEN>");

                using FileStream fs = File.OpenRead(file);
                using var reader = new StreamReader(fs);
                var line = "";
                // Blank lines are skipped, but a row with fewer than five comma fields throws and
                // loses the whole file.
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    if (line.Equals(""))
                        continue;

                    string[] val = line.Split(",");
                    // Each empty field defaults to "0".
                    string lang = (val[0] != "") ? val[0] : "0";
                    string hu = (val[1] != "") ? val[1] : "0";
                    string dradarenRV = (val[2] != "") ? val[2] : "0";
                    string dradarenSU = (val[3] != "") ? val[3] : "0";
                    string filename = (val[4] != "") ? val[4] : "0";

                    string query = "select * from IcPORecent where poFolder = '" + filename.Replace("'", "''") + "'";
                    // recent.date is both the last_sent_id sent to the service and the integer
                    // starting index, so a non-numeric value throws at the parse below.
                    IcPORecent recent = await xpoApiConnectorProcessor.GetRecent(applicationOptions.ConnectorLocation, applicationOptions.ConnectorFolder, query);

                    var response = await client.GetAsync("http://po-service.example/po_api/v1/purchase_orders/list_of_purchase_orders?vendor_for_movex_pirmary_code=" + dradarenSU + "&last_sent_id=" + recent.date);
                    // A failed HTTP status skips only this row.
                    if (!response.IsSuccessStatusCode)
                        continue;

                    string jsonString = await response.Content.ReadAsStringAsync();

                    JObject jsonResult = JObject.Parse(jsonString);
                    int index = int.Parse(recent.date);

                    // Rows are kept only when Status is "Success" and Count is not "0".
                    if (jsonResult["ListOfPurchaseOrders"]["ResponseStatus"]["Status"].ToString() == "Success" && jsonResult["ListOfPurchaseOrders"]["Count"].ToString() != "0")
                    {
                        List<JToken> token = jsonResult["ListOfPurchaseOrders"]["PurchaseOrders"].ToList();

                        foreach (var item in token)
                        {
                            // index becomes the highest PO_ID seen, never below the stored value:
                            // stored 100 with ids 105 and 103 gives 105.
                            index = int.Parse(item["PO_ID"].ToString()) > index ? Int32.Parse((string)item["PO_ID"]) : index;
                        }
                        // dradarenSU is passed in two positions, and dradarenRV in one.
                        retList.Add(new aj<string, string, int>(lang, hu, index, dradarenSU, dradarenRV, dradarenSU, filename));
                    }
                }
                return retList;
            }
            catch (Exception ex)
            {
                await Console.Error.WriteLineAsync(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Needs at least eight comma fields, with field 1 an integer. Fields come out in the order
        /// 0, 3, 1, 4, 5, 6, 7, and field 2 is not used.
        /// </summary>
        public aj<string, string, int, string, string, string, string> ParseRow(string row)
        {
            string[] result = row.Split(",");
            return new aj<string, string, int, string, string, string, string>(result[0], result[3], int.Parse(result[1]), result[4], result[5], result[6], result[7]);
        }
    }
}
