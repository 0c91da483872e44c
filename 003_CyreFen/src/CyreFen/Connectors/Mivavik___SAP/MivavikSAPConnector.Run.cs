/*
 * Exports receipts to SAP as PosLog XML, with a queue as the hand-off between finding receipts and
 * sending them. Receipt ids received since the stored timestamp are added to the queue, and the
 * whole queue is then read back and loaded as receipts. The receipts are grouped by store,
 * register and number, and a return and a sale of one mixed transaction are paired into one
 * PosLog. Each PosLog is written to a file and posted inside a SOAP envelope. A record leaves the
 * queue only after its send returns; a failed group is marked failed, and a skipped one stays
 * queued.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using DevExpress.Xpo;
using DevExpress.Xpo.Logger;
using DevExpress.Xpo.Logger.Transport;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using IxRetail.Namespace;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using StoreType = ZalleVel.MELRATRA.Stores;
using YControlProducts = ZalleVel.MELRATRA.YControlProducts;

namespace CyreFen.Connectors.Mivavik___SAP;
public partial class MivavikSAPConnector : BravadorConnector
{
    public async override Task Run()
    {
        try
        {
            SetIsSuccessfullyExportedValue(null);
            CheckDirExists(exportFilePath);

            var timestamp = GetTimestamp(BravadorConnector.ApiEntity.AllTransactionsExport);

            // When the stored timestamp falls in year 2000, the window starts 30 days before now
            // instead.
            if(timestamp.Year == 2000) 
            {
                timestamp = DateTime.Now.AddDays(-30);
            }

            var documentServices = new DocumentServices(unitOfWork);

            // Distinct ids of receipts received after the timestamp, with type 80 left out.
            var _receipts = unitOfWork.Query<Receipts>()
                   .Where(x => x.ReceivedTime > timestamp && x.ReceiptType != 80)
                   .Select(x => x.ReceiptId)
                   .Distinct()
                   .ToList();

            foreach (var receipt in _receipts)
            {
                documentServices.QueueAdd("Receipts", receipt, "SAP");
            }

            // Reads every queued receipt item, so items left queued by earlier runs are picked up
            // again along with the ones just added.
            var queueItems = documentServices.QueueGet("Receipts", "SAP");
            LogHelper.LogInfo($"{queueItems.Count} receipt queue items to export");

            // Keys that do not parse as a Guid become Guid.Empty and are dropped by the filter
            // below.
            var queue = queueItems.Select(x =>
              {
                  var success = Guid.TryParse(x.InternalKey, out var guid);
                  return new { ReceiptId = success ? guid : Guid.Empty };
              })
              .Where(x => x.ReceiptId != Guid.Empty)
              .ToList();

            if (!queue.Any())
            {
                LogHelper.LogInfo("Queue is empty");
                return;
            }

            var receiptIds = queue.Select(q => q.ReceiptId).ToList();
            var receipts = GetReceipts(receiptIds);

            if (receipts.Count == 0)
            {
                LogHelper.LogInfo($"No Receipts To Export!");
                return;
            }

            // A group holds more than one record only for a mixed transaction, where a return and
            // a sale share the store, register and number.
            var grouped = receipts.GroupBy(x => new { x.StoreId, x.CashRegister, x.ReceiptNumber })
                                              .ToList();

            // The timestamp is moved before any export runs, to the latest ReceivedTime, or to the
            // latest CreateTime when the latest ReceivedTime is the default value; unsent records
            // are carried by the queue, not by the timestamp.
            SetTimestamp(BravadorConnector.ApiEntity.AllTransactionsExport, (DateTimeOffset)(receipts.Max(x => x.ReceivedTime) == default ? receipts.Max(x => x.CreateTime) : receipts.Max(x => x.ReceivedTime)));

            LogHelper.LogInfo($"{grouped.Count} Receipts to export");

            // Groups are sent in order of the ReceivedTime of their last record.
            grouped = grouped.OrderBy(x => x.Last().ReceivedTime).ToList();

            foreach (var receiptProducts in grouped)
            {
                try
                {
                        var receipt = receiptProducts.First();
                        Receipts mixTransaction = null;

                        if (receiptProducts.Count() > 1)
                        {
                            // we expect only 2 records in the case of a mix transaction (return and sale)
                            if (receiptProducts.Count() > 2)
                            {
                                throw new Exception($"Found {receiptProducts.Count()} receipts with the same receipt number {receiptProducts.First().ReceiptNumber}, we are expecting exactly 2 receipts only in the case of a mix transaction (return and sale)");
                            }

                            // In a pair, the negative-sign record becomes the main receipt and the
                            // positive one becomes the mixed partner; two records with the same
                            // sign leave one of them null and throw.
                            receipt = receiptProducts.Where(r => r.TransactionSign < 0).FirstOrDefault();
                            mixTransaction = receiptProducts.Where(r => r.TransactionSign > 0).FirstOrDefault();

                            if (mixTransaction == null || receipt == null)
                            {
                                throw new Exception($"Found {receiptProducts.Count()} receipts with the same receipt number {receiptProducts.First().ReceiptNumber}, we are expecting exactly 2 receipts only in the case of a mix transaction (return and sale)");
                            }
                        }

                        // A lone return paid with a "BR" payment and no Notes is skipped without
                        // leaving the queue, so it is tried again on a later run.
                        if (receiptProducts.Count() == 1 && receipt.TransactionSign < 0)
                        {
                            
                            var receiptMixTransaction = receipt.ReceiptPaymentsCollection.FirstOrDefault(x => x.PosPaymentTypeId.Code == "BR");
                            if (receiptMixTransaction != null && receipt.Notes == null)
                            {
                                LogHelper.LogInfo($"The Store Credit receipt (2nd receipt of the mixed transaction) was not found for receipt number {receipt.ReceiptNumber}, StoreCode: {receipt.StoreId.Code}, this receipt will be skiped until the corresponding receipt arrives");
                                continue;
                            }
                        }

                        // A lone record marked "MIX" needs its counterpart: the same number,
                        // store, register and day, the opposite sign, and a ReceivedTime.
                        if (receiptProducts.Count() == 1 && receipt.Notes != null && receipt.Notes == "MIX")
                        {
                            Receipts otherTypeTransaction = null;
                            otherTypeTransaction = unitOfWork.Query<Receipts>().FirstOrDefault(x => x.ReceiptNumber == receipt.ReceiptNumber && 
                            x.StoreId == receipt.StoreId && 
                            x.CashRegister == receipt.CashRegister && 
                            x.TransactionSign == receipt.TransactionSign * -1 && 
                            x.ReceivedTime != null && 
                            x.Day == receipt.Day);


                            if(otherTypeTransaction == null)
                            {
                                LogHelper.LogInfo($"the corespnding receipt for receipt number {receipt.ReceiptNumber}, StoreCode: {receipt.StoreId.Code} was not found, this receipt will be skiped until the corresponding receipt arrives");
                                continue;
                            }
                            
                            if (otherTypeTransaction != null) 
                            {
                                // Queuing the counterpart lets the removal after sending take it
                                // off the queue as well.
                                documentServices.QueueAdd("Receipts", otherTypeTransaction.ReceiptId, "SAP");

                                // This keeps the negative record as receipt. For example, a MIX
                                // record with sign +1 and a found counterpart of -1 ends with the
                                // counterpart as receipt and the MIX record as mixTransaction.
                                if (receipt.TransactionSign < 0)
                                {
                                    mixTransaction = otherTypeTransaction;
                                }
                                else
                                {
                                    mixTransaction = receipt;
                                    receipt = otherTypeTransaction;
                                }
                            }
                        }
                    

                    var posLog = GetPosLog(receipt, mixTransaction);

                    var xml = SerializeToXml(posLog);

                    // CDATA is applied before escaping, so the escaped text also covers the CDATA
                    // markers.
                    xml = XmlCDataHelper.ApplyCDataToAllTextElements(xml, posLog);

                    // The PosLog is sent as text inside rawPoslogString, so its ampersands and angle
                    // brackets are escaped to character references and are not parsed as part of the envelope.
                    string escapedXmlLog = xml.Replace("&", "&#38;").Replace("<", "&#60;").Replace(">", "&#62;");

                    var posLogXml =
                        $@"<soapenv:Envelope 
                            xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/""
                            xmlns:urn=""urn:mivavik:xstore:sales:poslog"">
                            <soapenv:Header/>
                            <soapenv:Body>
                                <ns2:postTransaction xmlns:ns2='http://v1.ws.poslog.xcenter.dtv/' xmlns:S='http://schemas.xmlsoap.org/soap/envelope/'>
                                    <rawPoslogString>
                                        {escapedXmlLog}
                                    </rawPoslogString>
                                </ns2:postTransaction>
                            </soapenv:Body>
                         </soapenv:Envelope>";


                    // The file copy holds the unescaped PosLog, not the envelope; its name joins
                    // store code, register, receipt number and CreateTime as yyyyMMddHHmmss.
                    await File.WriteAllTextAsync(Path.Combine(exportFilePath, $"PosLog.{receipt.StoreId.Code}.{receipt.CashRegister}.{receipt.ReceiptNumber}.{receipt.CreateTime:yyyyMMddHHmmss}.xml"), xml, Encoding.UTF8);

                    await SendToSAP(posLogXml, receipt);

                    // The queue entries are removed only after SendToSAP returns; if it throws,
                    // the catch below runs and the entries stay.
                    documentServices.QueueRemove("Receipts", receipt.ReceiptId.ToString(), "SAP", null, null, true);

                    if (mixTransaction != null) 
                        documentServices.QueueRemove("Receipts", mixTransaction.ReceiptId.ToString(), "SAP", null, null, true);
                }
                catch (Exception ex)
                {
                    var msg = $"Export Receipts Failed {ex.Message}";
                    LogHelper.LogError(msg);
                    // The failure is recorded against the first record of the group, which in a
                    // pair is not always the record used as receipt.
                    documentServices.QueueMarkFailed("Receipts", receiptProducts.First().ReceiptId.ToString(), msg, "SAP");
                }
            }

            // Runs once after every group has been tried, so the failures from this run are
            // included.
            await CheckFailedRecordsAndSendEmail(documentServices, this.Partner, "Receipts", "SAP");

            documentServices = null;
        }
        catch (Exception ex)
        {
            // Failures outside the per-group handler, such as reading the queue or loading
            // receipts, end the run here.
            await LogAndSendEmailForErrorAndRecovery(ex);
        }
    }
}
