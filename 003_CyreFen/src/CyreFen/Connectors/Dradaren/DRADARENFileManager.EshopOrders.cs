/*
 * Writes Click and Collect order actions, excluding action types VLD and SPE, to a CSV of order
 * statuses. A scheduled run takes actions whose id is not yet recorded as an ExportData key under
 * "C&C", then marks each one exported after the CSV is written. An on-demand run takes actions
 * modified after _onDemandFrom and marks nothing. Exceptions are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using CyreFen.Connectors.Dradaren.Models;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        public async Task ExportEshopOrders()
        {
            try
            {
                CheckDirExists(_exportFilePath);
                var docs = new DocumentServices(unitOfWork);

                var fiscalReceipts = new List<InventarioExportRow>();

                List<OrderActions> allExportDocs;

                if (_onDemandFrom == null)
                {
                    // Left unexecuted so it becomes a subquery of the next statement, which
                    // matches each action id's string form against InternalKey.
                    var exportedDocumentsQuery = unitOfWork.Query<ExportData>()
                        .Where(x => x.ExportType == "C&C");

                    allExportDocs = await unitOfWork.Query<OrderActions>().Where(oa =>
                            oa.OrderId.Name == "ClickAndCollect" &&
                            oa.OrderId.ModifyTime != null)
                        .Where(oa => !exportedDocumentsQuery.Any(x => x.InternalKey == oa.OrderActionId.ToString()))
                        .Where(oa => oa.ActionType != "VLD" && oa.ActionType != "SPE")
                        .ToListAsync();
                }
                else
                {
                    // Prior export records are not consulted here, so actions already exported can
                    // appear again in an on-demand file.
                    allExportDocs = await unitOfWork.Query<OrderActions>()
                        .Where(oa => oa.ModifyTime > _onDemandFrom)
                        .Where(oa => oa.OrderId.Name == "ClickAndCollect" &&
                                     oa.OrderId.ModifyTime != null)
                        .Where(oa => oa.ActionType != "VLD" && oa.ActionType != "SPE")
                        .ToListAsync();
                }

                if (allExportDocs.Any())
                {
                    var ecomOrdersStatus = allExportDocs.Select(x => new EShopOrderStatus(x)).ToList();

                    var filePrefix = $"ESHOP_DAILY_ORDERSTATUS_";
                    if (ecomOrdersStatus.Any())
                    {
                        // The last argument is true only for on-demand runs.
                        await CreateCsv(ecomOrdersStatus, filePrefix, null, _onDemandFrom.HasValue);
                    }

                    if (_onDemandFrom == null)
                    {
                        // Marking runs only after the CSV call returns, so if that call throws, no
                        // action is marked and the next scheduled run selects the same actions
                        // again.
                        foreach (var exportDoc in allExportDocs)
                        {
                            await docs.MarkDocumentAsExported("C&C", exportDoc.OrderId.CreateStoreId?.Code,
                                exportDoc.OrderId.ExternalCode.ToString(), exportDoc.OrderId.CreateTime,
                                exportDoc.OrderActionId.ToString(), null);
                        }
                    }

                    LogHelper.LogInfo($"Done exporting {ecomOrdersStatus.Count} orders");
                }

            }
            catch (Exception e)
            {
                // A failure partway through the marking loop leaves the earlier actions marked and
                // the rest unmarked.
                LogHelper.LogError(e);
            }
        }
    }
}
