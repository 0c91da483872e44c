/*
 * Exports last year's inventory counts for stores that aren't multi-brand as one CSV of per-detail
 * quantity rows, then records each exported inventory so later scheduled runs skip it. When
 * _onDemandFrom has a value, already exported inventories are included again, nothing is marked,
 * and failures send no alert email. Errors are logged and not rethrown.
 */
using DevExpress.Xpo;
using CyreFen.Connectors.Dradaren.Models;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        public async Task ExportInventory()
        {
            try
            {
                LogHelper.LogInfo("Exporting Inventario");

                // Both the export and the save directories are checked before any query runs.
                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                DocumentServices documentServices = new DocumentServices(unitOfWork);
                List<InventarioExportRow> inventariRowCollection = new List<InventarioExportRow>();

                List<Inventories> inventories;

                // Only whether _onDemandFrom has a value matters here; its value isn't a date
                // bound, since both branches look back one year from today.
                if (_onDemandFrom.HasValue)
                {
                    inventories = await unitOfWork.Query<Inventories>().Where(x =>
                  x.CertifyTime > DateTime.Now.Date.AddYears(-1)
                  && x.StoreId.IsMultiBrand == false).ToListAsync();
                }
                else
                {
                    var exportedDocumentsQuery = unitOfWork.Query<ExportData>().Where(x => x.ExportType == "INVT");
                    // Skips inventories whose InventoryId, as a string, already appears as the
                    // InternalKey of an INVT ExportData row, the same key that
                    // MarkDocumentAsExported writes below.
                    inventories = await unitOfWork.Query<Inventories>().Where(x =>
                   x.CertifyTime > DateTime.Now.Date.AddYears(-1)
                    && x.StoreId.IsMultiBrand == false).Where(i =>
                    !exportedDocumentsQuery.Any(ed => ed.InternalKey == i.InventoryId.ToString())).ToListAsync();
                }
               

                foreach(var inventory in inventories)
                {
                    LogHelper.LogInfo("Exporting Inventario for store " + inventory.StoreId.Code + " and inventoryId: " + inventory.InventoryId + " day " + inventory.StartTime.Date);
                    // Looked up per inventory, so each row's Client comes from that inventory's
                    // own store; the result may be null.
                    string? SAP_ContoDeposito = await GetSapParameter(inventory.StoreId.StoreId, "SAP_ContoDeposito");
                    // The export timestamp is the last minute of the count day, e.g. a count
                    // started 05/03 at 09:10 is dated 05/03/yyyy 23:59.
                    DateTime date = inventory.StartTime.Date.AddDays(1).AddMinutes(-1);

                    // Keeps detail lines whose product has no Attribute4 or one whose code isn't
                    // NE; every row uses movement code 511 and the detail id as its progressive
                    // number.
                    List<InventarioExportRow> tmp = inventory.InventoryDetailsCollection.Where(x =>
                     (x.StyleId.ProductId.Attribute4Id != null && x.StyleId.ProductId.Attribute4Id.Code != "NE")
                     || (x.StyleId.ProductId.Attribute4Id == null)).Select(x =>
                    new InventarioExportRow
                    {
                        Material = x.StyleId.ProductId.Code,
                        codEan = x.StyleId.StyleId.ToString(),
                        Client = SAP_ContoDeposito,
                        Qty = x.Quantity,
                        tc = "511",
                        Date = date,
                        progressivo = x.InventoryDetailsId.ToString()
                    }).ToList();

                    inventariRowCollection.AddRange(tmp);
                }

                // With no rows no CSV is written, yet scheduled runs still mark the inventories,
                // so one whose details are all NE is marked without appearing in any file.
                if (inventariRowCollection.Any())
                {
                    await CreateCsv(inventariRowCollection, "E075_inventario_", null, _onDemandFrom.HasValue);
                }

                if (!_onDemandFrom.HasValue)
                {
                    // Marking happens per inventory after the CSV is written, so if CreateCsv
                    // throws these inventories stay unmarked and are picked up again.
                    foreach (var inventory in inventories)
                    {
                        documentServices.MarkDocumentAsExported("INVT", inventory.StoreId.StoreId, inventory.InventoryNumber?.ToString(), inventory.StartTime.Date, inventory.InventoryId.ToString(), null);
                    }
                }

                LogHelper.LogInfo("Done exporting E075_inventario");

                documentServices = null;
                inventariRowCollection = null;
            }
            catch (Exception e)
            {
                // Concatenating the exception includes its full text and stack trace.
                string error = "Error exporting E075_Inventario: " + e;
                LogHelper.LogError(error);
                if (!_onDemandFrom.HasValue)
                {
                    // The alert email goes out only on scheduled runs.
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, error, true);
                }
            }
        }
    }
}
