/*
 * Builds a stock-on-hand CSV export from the current year's movement aggregates. The query filters
 * the aggregates, groups them by store external code and product code, and sums signed quantities
 * into one row per pair. Rows with a zero balance or no product code are dropped, and a file is
 * written only when rows remain. Failures are logged, and an alert email is sent for runs that are
 * not on demand.
 */
using CsvHelper;
using CsvHelper.Configuration;
using DevExpress.Xpo;
using CyreFen.Connectors.Dradaren.Models;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        #region EXPORT

        private async Task ExportG10Giacenza()
        {
            try
            {
                LogHelper.LogInfo("Exporting M10_giacenza");

                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                // Keeps aggregates not in store 1, from the current calendar year, in
                // inventoriable families, in opened stores, and whose product has no Attribute4 or
                // one with a code other than "NE".
                var movement = unitOfWork.Query<MovementAggregates>().Where(x => x.StoreId.StoreId != 1
                                && x.Year == DateTime.Now.Year && x.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.IsInventoriable
                                && (x.StyleId.ProductId.Attribute4Id != null && x.StyleId.ProductId.Attribute4Id.Code != "NE" || x.StyleId.ProductId.Attribute4Id == null)
                                && openedStores.Contains(x.StoreId));

                // Captured once so every row carries the same timestamp.
                var dateTimeNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                List<GiacenzaExportRow> exportRows = movement
                    .GroupBy(ma => new { StoreCode = ma.StoreId.ExternalCode, ProductCode = ma.StyleId.ProductId.Code })
                    .Select(g => new GiacenzaExportRow
                    {
                        DATAGIACENZA = dateTimeNow,
                        CODSOCIETA = g.Key.StoreCode,
                        CODART = g.Key.ProductCode,
                        QTA = g.Sum(y => y.Quantity * (int)y.CauseGroupId.AvailableStockSign + y.Quantity * (int)y.CauseGroupId.ReservedStockSign), //La giacenza è la somma delle quantità.
                        FIFO = "0",
                        UNITA = "ST",
                        ISELIMINATO = "0"
                    }).ToList();

                // Filtered in memory after grouping, so every pair is summed first.
                exportRows = exportRows.Where(x => x.QTA != 0 && x.CODART is not null).ToList();

                if (exportRows.Any())
                {
                    await CreateCsv(exportRows, "M10_giacenza_", onDemandFrom: _onDemandFrom.HasValue);
                }

                LogHelper.LogInfo("Finish Exporting M10_giacenza");
            }
            catch (Exception ex)
            {
                var error = $"Error exporting M10_Giacenza: {ex}";
                LogHelper.LogError(error);
                // On-demand failures are only logged, and the exception is never rethrown.
                if (!_onDemandFrom.HasValue) await SendAlertEmail(ApiEntity.ExportErrorEmail, error, true);
            }
        }

        #endregion
    }
}
