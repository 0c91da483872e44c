/*
 * Exports a monthly expense-note CSV from money movements received in the previous calendar month
 * whose accountant cause code contains "Spese" and that have a movement type. Movements are
 * grouped by store, and each store yields two offsetting rows: type "01" carrying the summed
 * amount and type "99" carrying its negation. Store codes come from StoreSetup rows named
 * "SAP_Commitente". Any failure is logged and, for scheduled runs only, emailed as an alert.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using DevExpress.Xpo.Exceptions;
using CyreFen.Connector_File_Services;
using CyreFen.ConnectorsServices;
using CyreFen.Connectors.Dradaren.Models;
using CyreFen.Connectors.Dradaren.Models.ECommerceTypes;
using CyreFen.Services_File_Services;
using ZalleVel;
using ZalleVel.MELRATRA;
using SydaBex;
using MailKit;
using MailKit.Net.Smtp;
using Microsoft.Extensions.Configuration;
using Microsoft.OData.Client;
using Microsoft.OData.Edm;
using NLog.LayoutRenderers;
using ShopifySharp;
using ShopifySharp.Factories;
using System;
using System.Collections.Generic;
using StatusEnums = ZalleVel.MELRATRA.ProcessedModelStatusEnum;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using DevExpress.Xpo;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        public async Task ExportNotaSpeseFile()
        {
            try
            {
                LogHelper.LogInfo("Exporting E-095 NotaSpese");
                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                var timeNow = DateTime.Now;
                // Run on 15 March, the window is 1 Feb 00:00:00 to 28 Feb 23:59:59; the window
                // runs up to, but not including, the first day of this month.
                var firstDayLastMonth = new DateTime(timeNow.Year, timeNow.Month, 1, 0, 0, 0).AddMonths(-1);
                var firstDayThisMonth = new DateTime(timeNow.Year, timeNow.Month, 1, 0, 0, 0);
                // 1st of this month at 23:59:59 minus one day gives the last day of the previous
                // month at 23:59:59, which becomes the registration date of every row.
                var lastDayLastMonth = new DateTime(timeNow.Year, timeNow.Month, 1, 23, 59, 59).AddDays(-1);

                var moneyMovements = XPQueryExtensions.Query<ZalleVel.MELRATRA.MoneyMovements>(unitOfWork);

                // Both sides are upper-cased, so the match ignores case. The query is deferred and
                // only runs when the foreach below enumerates it.
                var notaSpeseMovements =
                           moneyMovements.Where(x => x.CauseAccountantKeyId.Code.ToUpper().Contains("Spese".ToUpper()) 
                           && x.MoneyMovementTypeId != null
                           && x.ReceiveTime >= firstDayLastMonth
                           && x.ReceiveTime < firstDayThisMonth);

                // Setups are loaded once into a list, so the per-store lookups below run in
                // memory.
                var setups = await XPQueryExtensions.Query<ZalleVel.MELRATRA.StoreSetup>(unitOfWork).Where(x => x.ParameterName == "SAP_Commitente").ToListAsync();
                var records = new List<NotaSpeseExportRow>();
                // The counter spans all stores and each store uses two ids, so the first store
                // gets 1 and 2 and the second gets 3 and 4.
                int id = 1;

                foreach (var moneyMovement in notaSpeseMovements.GroupBy(x => new { x.StoreId.StoreId }))
                {
                    // First throws if a store has no "SAP_Commitente" setup. The catch below
                    // handles that, so no file is written for any store.
                    var storeCode = setups.First(x => x.StoreId.StoreId == moneyMovement.Key.StoreId).ParameterValue;
                    // The "0.00" format gives two decimals, so 12.5 becomes "12.50", using the
                    // current culture's decimal separator.
                    var amount = moneyMovement.Sum(x => x.Amount);

                    NotaSpeseExportRow creditRow = new NotaSpeseExportRow
                    {
                        codiceCliente = storeCode,
                        dataReg = lastDayLastMonth,
                        id = id++,
                        tipoSpesa = "01",
                        importo = amount.ToString("0.00"),
                        divisa = "EUR"
                    };
                    records.Add(creditRow);

                    NotaSpeseExportRow debitRow = new NotaSpeseExportRow
                    {
                        codiceCliente = storeCode,
                        dataReg = lastDayLastMonth,
                        id = id++,
                        tipoSpesa = "99",
                        importo = (-amount).ToString("0.00"),
                        divisa = "EUR"
                    };
                    records.Add(debitRow);
                }

                // No file is created when no movements matched.
                if (records.Any())
                    await CreateCsv(records, "E095_notaspese_", null, (_onDemandFrom != null));

                LogHelper.LogInfo("Finish Exporting E-095 NotaSpese");
            }
            catch (Exception ex)
            {
                var error = "Error exporting E095_NotaSpese: " + ex.ToString();
                LogHelper.LogError(error);

                // On-demand runs only log the error, while scheduled runs also send the alert
                // email.
                if (_onDemandFrom == null)
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, error, true);
            }
        }
    }
}
