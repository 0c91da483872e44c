/*
 * Builds the CSV exports for retail sales and returns (E080), returns to the supplier (E100) and
 * the M13 sell-out, and checks a set of receipt ids before their movements are certified. Every
 * method reads XPO movements through the shared unitOfWork. _onDemandFrom chooses between a
 * scheduled run and an on-demand run. Scheduled runs mark day closes as exported, or move a
 * timestamp forward, only after the CSV files are written, and they send an alert email when an
 * export fails. CalculateTotalValueAsync returns a total only when every check passes, and 0
 * otherwise.
 */
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using DevExpress.Xpo;
using CyreFen.Connectors.Dradaren.Models;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using SydaBex.AP;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using static CyreFen.Connectors.BravadorConnector;
using static CyreFen.Connectors.Dradaren.DRADARENFileManager;
using static CyreFen.ConnectorsServices.StoreServices;
using static CyreFen.ConnectorsServices.WebConsoleServices;

namespace CyreFen.Connectors.Dradaren;

public partial class DRADARENFileManager : BravadorConnector
{
    /// <summary>
    /// Writes one CSV per movement date, built from the non-multi-brand store-day closes of group
    /// U. Exceptions are caught here and not rethrown, so a caller cannot tell a failed export from
    /// an empty one.
    /// </summary>
    public async Task E080_ExportVendutoReso()
    {
        try
        {
            LogHelper.LogInfo("Exporting VendutoReso");
            // Both the export folder and the save folder are checked before anything is queried,
            // so a missing folder is found before any work is done.
            CheckDirExists(_exportFilePath);
            CheckDirExists(_saveExportFilePath);
            List<VendutoResoExportRow> exportRows = new List<VendutoResoExportRow>();
            DocumentServices documentServices = new DocumentServices(unitOfWork);
            IEnumerable<ZalleVel.MELRATRA.StoreDayCloses> storeDayCloses;
            // An on-demand run takes the day closes in the requested dates and leaves them
            // unmarked. A scheduled run takes the day closes not yet exported under the "VDTR"
            // key, and those are marked at the end.
            if (_onDemandFrom != null)
            {
                // The store group is looked up in memory through GetStoreGroup for each day close,
                // not inside the database query.
                storeDayCloses = GetStoreDayClosesBetweenDates()
                    .Where(x => GetStoreGroup(x.StoreId.StoreId) == "U" && x.StoreId.IsMultiBrand == false);
            }
            else
            {
                storeDayCloses = GetStoreDayClosesNotExported("VDTR")
                    .Where(x => GetStoreGroup(x.StoreId.StoreId) == "U" && x.StoreId.IsMultiBrand == false);
            }
            List<Movements> movements = new List<Movements>();
            // Product families whose upper-cased name matches one of these upper-case names are
            // left out of the export.
            var excludedFamilyNames = new List<string> {
                "NON DI VENDITA", "CONFEZIONAMENTO", "SPESE STAMPA",
                "FILO D'AMORE", "MKT", "DECORA", "MINI DECO", "MATERIALI DI COMUNICAZIONE",
                "INTERNO", "EVENTI", "GADGET", "ALTRO", "ADOZIONE", "DRADAREN CLUB", "DONI",
                "FONDAZIONE", "NON INVENTORIABLE", "SERVIZI BRAVADOR", "GENERIC PRODUCTS"
            };
            // The names are compared after ToUpper on the stored value, so a family named in mixed
            // case is still excluded.
            var dradarenClubProductFamilyIds = await unitOfWork.Query<ProductFamilies>()
                .Where(x => excludedFamilyNames.Contains(x.Name.ToUpper()))
                .Select(x => x.ProductFamilyId)
                .ToListAsync();
            // One database query runs for each day close. All results are gathered into a single
            // list before any rows are built.
            foreach (var storeDayClose in storeDayCloses)
            {
                LogHelper.LogInfo($"Exporting Venduto Reso for store {storeDayClose.StoreId.Code} and store-day close {storeDayClose.StoreDayCloseId}");
                // A day close without an open time falls back to its certify time. This date is
                // the lower bound for manual movements.
                var openDate = storeDayClose.OpenDayTime?.Date ?? storeDayClose.CertifyTime.Date;
                // A movement is kept only if it is in a warehouse of type "W", is outside the
                // excluded families, and has no Attribute4 or an Attribute4 other than "NE". It
                // must also either belong to a receipt of this day close, or be a manual movement
                // of this store with cause group "MO" (trimmed) dated on or after the open date.
                var movements1 = await unitOfWork.Query<Movements>()
                    .Where(m =>
                            !dradarenClubProductFamilyIds.Contains(m.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.ProductFamilyId)
                        && m.WarehouseTypeId != null && m.WarehouseTypeId.Code == "W"
                        && (m.StyleId.ProductId.Attribute4Id != null && m.StyleId.ProductId.Attribute4Id.Code != "NE" || m.StyleId.ProductId.Attribute4Id == null)
                        && (
                            (m.ReceiptId != null && m.ReceiptId.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId)
                            ||
                            (m.MovementType == "MAN" && m.CauseId.CauseGroupId.Code.Trim() == "MO" && m.MovementTime.Date >= openDate && m.StoreId == storeDayClose.StoreId)
                        )
                    ).ToListAsync();
                // Manual movements have only a lower date bound. Because of this, one manual
                // movement can match every later day close of its store and appear in this list
                // several times.
                movements.AddRange(movements1);
            }
            // Grouping by MovementId and keeping the first of each group removes the duplicates
            // that come from matching several day closes.
            foreach (var movement in movements
                .GroupBy(m => m.MovementId)
                .Select(g => g.First()))
            {
                // A store without an external code gets the literal "SAP_STORE_CODE" in both
                // CodiceCliente and DocRif.
                var sapStoreCode = movement.StoreId.ExternalCode ?? "SAP_STORE_CODE";
                var isManual = movement.MovementType == "MAN";
                // A movement without a receipt counts as not a return, because comparing a null
                // sign with -1 gives false.
                var isReturn = movement.ReceiptId?.TransactionSign == -1;
                // Manual takes precedence over return: a manual movement is M, a receipt with sign
                // -1 is C, and anything else is O.
                var docType = isManual ? MovementTypes.M : isReturn ? MovementTypes.C : MovementTypes.O;

                decimal lordo = default;
                // The discount percentage is only computed for receipt movements with a positive
                // net unit value. For example, RowDiscountValue 5 on GrossUnitValueVatIncluded 50
                // gives 10.00.
                var sconto = isManual ? 0 : movement.NetUnitValueVatIncluded > 0 ?
                    Math.Round(Math.Abs(movement.RowDiscountValue * 100 / movement.GrossUnitValueVatIncluded), 2) :
                    0;
                decimal scontonetto = default;
                // Manual movements have no receipt price. Their gross value is the store's B2C
                // price for the product, or 0 when there is none.
                if (isManual)
                {
                    var price = GetProductB2CPrice(unitOfWork, movement.StyleId.ProductId.ProductId, movement.StoreId.StoreId);
                    lordo = price != null ? price.Value : default;
                    var countryVat = await unitOfWork.Query<CountryVats>().FirstOrDefaultAsync(x => x.VatId == movement.StyleId.ProductId.VatId);
                    // The net value removes VAT at the product's country rate. For example, 122 at
                    // rate 22 gives 122 / 122 * 100 = 100.
                    scontonetto = lordo / (decimal)(100 + countryVat.Rate) * 100;
                }
                // Returns are tagged DC0. Sales keep an empty value, and manual movements are
                // re-tagged below.
                var impcli = docType == MovementTypes.C ? "DC0" : "";
                // Manual movements map cause ids 13, 16, 18 and 1056 to DC3, DC2, DC1 and DC5. Any
                // other cause leaves Impiego empty.
                if (docType == MovementTypes.M)
                {
                    switch (movement.CauseId.CauseId)
                    {
                        case 13: impcli = "DC3"; break;
                        case 16: impcli = "DC2"; break;
                        case 18: impcli = "DC1"; break;
                        case 1056: impcli = "DC5"; break;
                        default: impcli = ""; break;
                    }
                }
                // Because && binds tighter than ||, the discount shows in two cases. One is a
                // promotion whose code does not start with 'Z'. The other is a movement discount
                // with cause id -6.
                var showDiscount = movement.PromotionId != null && !movement.PromotionId.Code.StartsWith('Z') ||
                    movement.MovementDiscountsCollection.Any(x => x.DiscountCauseId.DiscountCauseId == -6);

                // Rows with a positive quantity take the unit values as they are. Zero and
                // negative quantities go to the else branch, which adds the discounts back.
                if (movement.Quantity > 0)
                {
                    // DocRif is the document type number, the movement date as yyMMdd and the SAP
                    // store code. It is the same for every row of one type, date and store.
                    exportRows.Add(new VendutoResoExportRow
                    {
                        TipoDocumento = ((int)docType).ToString(),
                        DataOrdine = movement.MovementTime.Date,
                        CodiceCliente = sapStoreCode,
                        DocRif = $"{(int)docType}{movement.MovementTime.ToString("yyMMdd")}{sapStoreCode}",
                        CodiceArticolo = movement.StyleId.ProductId.Code,
                        Quantita = Math.Abs(movement.Quantity),
                        CasualeRiga = ((int)docType).ToString(),
                        Impiego = impcli,
                        Lordo = isManual ? lordo : movement.GrossUnitValueVatIncluded,
                        Sconto = showDiscount ? sconto / movement.Quantity : 0,
                        PrezzoNetto = isManual ? scontonetto : movement.GrossUnitValueVatIncluded / (decimal)(100 + movement.VatRate) * 100,
                        ScontoNetto = 0,
                        ImponibileNetto = 0,
                        Tipo = ((int)docType).ToString(),
                        OrdineInterno = ""
                    });
                }
                else
                {
                    // For negative quantities the movement discounts are summed and added back to
                    // the gross value, so Lordo is the price before discount.
                    var discount = movement.MovementDiscountsCollection.Sum(x => x.DiscountValue);
                    // Example: gross 40 and discounts 10 give sconto = 10 * 100 / 50 = 20. With
                    // quantity -2, Lordo is 40 + 10 / 2 = 45, Sconto is 20 / -2 = -10 when shown,
                    // and PrezzoNetto at VAT 22 is 45 / 122 * 100.
                    sconto = Math.Round(Math.Abs(discount * 100 / (movement.GrossUnitValueVatIncluded + discount)), 2);
                    exportRows.Add(new VendutoResoExportRow
                    {
                        TipoDocumento = ((int)docType).ToString(),
                        DataOrdine = movement.MovementTime.Date,
                        CodiceCliente = sapStoreCode,
                        DocRif = $"{(int)docType}{movement.MovementTime.ToString("yyMMdd")}{sapStoreCode}",
                        CodiceArticolo = movement.StyleId.ProductId.Code,
                        Quantita = Math.Abs(movement.Quantity),
                        CasualeRiga = ((int)docType).ToString(),
                        Impiego = impcli,
                        Lordo = movement.GrossUnitValueVatIncluded + discount / Math.Abs(movement.Quantity),
                        Sconto = showDiscount ? sconto / movement.Quantity : 0,
                        PrezzoNetto = (movement.GrossUnitValueVatIncluded + discount / Math.Abs(movement.Quantity)) / (decimal)(100 + movement.VatRate) * 100,
                        ScontoNetto = 0,
                        ImponibileNetto = 0,
                        Tipo = ((int)docType).ToString(),
                        OrdineInterno = ""
                    });
                }
            }
            // Rows are sorted before grouping. GroupBy keeps the order in which each date first
            // appears, so inside each file the rows stay ordered by document type.
            exportRows = exportRows.OrderBy(x => x.TipoDocumento).ThenBy(x => x.DataOrdine).ToList();
            // One CSV is made per order date. The date is passed to CreateCsv with the on-demand
            // flag.
            var groupedRows = exportRows.GroupBy(row => row.DataOrdine);
            foreach (var group in groupedRows)
            {
                var fileName = "E080_vendutoreso_";
                var list = group.ToList();
                await CreateCsv(list, fileName, group.Key, _onDemandFrom != null);
            }

            // Day closes are marked as exported only in scheduled runs, and after the CSV files
            // are written, so a failure while writing leaves them unmarked.
            if (_onDemandFrom == null)
            {
                // This enumerates storeDayCloses a second time, with the same store-group filter
                // as the first pass.
                foreach (var storeDayClose in storeDayCloses)
                {
                    var openDate = storeDayClose.OpenDayTime?.Date ?? storeDayClose.CertifyTime.Date;
                    await documentServices.MarkDocumentAsExported("VDTR", storeDayClose.StoreId.Code, storeDayClose.Notes, openDate, storeDayClose.StoreDayCloseId.ToString());
                }
            }

            // When nothing was exported the method returns before the finish log. The day closes
            // have already been marked at this point.
            if (!exportRows.Any())
            {
                return;
            }

            LogHelper.LogInfo("Finish exporting E080_vendutoreso");
        }
        catch (Exception ex)
        {
            var errorMessage = $"Error exporting E080_VendutoReso: {ex}";
            LogHelper.LogError(errorMessage);
            // Alert emails go out only for scheduled runs. On-demand errors are only logged.
            if (_onDemandFrom == null)
            {
                await SendAlertEmail(BravadorConnector.ApiEntity.ExportErrorEmail, errorMessage, true);
            }
        }
    }


    /// <summary>
    /// Exports supplier-return movements modified in a time window as CSV files, one per return
    /// date. Rows of brand partners all share the null date.
    /// </summary>
    public async Task E100_ExportResoFornitore()
    {
        try
        {
            LogHelper.LogInfo("Exporting ResoFornitore");
            CheckDirExists(_exportFilePath);
            CheckDirExists(_saveExportFilePath);
            DocumentServices documentServices = new DocumentServices(unitOfWork);
            List<ResoFornitoreExportRow> exportRows = new List<ResoFornitoreExportRow>();

            var authService = new AuthorizationService(unitOfWork);
            var storeService = new StoreService(unitOfWork);
            await storeService.GetListAsync(new DateListFilter
            {
                FromDate = new DateTime(1900, 1, 1),
                ToDate = new DateTime(2099, 12, 31),
            });
            // The start time is taken before the query. The next scheduled window starts here,
            // while this query reads up to a later DateTime.Now, so the windows overlap and leave
            // no gap.
            var startExportTime = DateTime.Now;
            DateTime timestamp = default;
            // A scheduled run reads the stored ResoFornitore timestamp. An on-demand run starts at
            // _onDemandFrom and does not move the stored timestamp.
            if (_onDemandFrom == null)
            {
                timestamp = GetTimestamp(ApiEntity.ResoFornitore, DateTime.Now.Date);
            }
            else
            {
                timestamp = _onDemandFrom.Value;
            }
            // A movement is kept only if all of these hold: it was modified in the window, its
            // cause has an external code, it has a delivery document whose destination store id is
            // 1, its product subfamily is not "GNR", and it has no Attribute4 or an Attribute4
            // other than "NE".
            var movements = await unitOfWork.Query<Movements>().Where(m =>
                m.ModifyTime >= timestamp &&
                m.ModifyTime <= DateTime.Now &&
                m.CauseId.ExternalCode != null &&
                m.DeliveryDocumentDetailsId != null &&
                m.DeliveryDocumentDetailsId.DeliveryDocumentId.DestinationStoreId.StoreId == 1 &&
                m.StyleId.ProductId.ProductSubfamilyId.Code != "GNR" &&
                ((m.StyleId.ProductId.Attribute4Id != null && m.StyleId.ProductId.Attribute4Id.Code != "NE") || m.StyleId.ProductId.Attribute4Id == null)).ToListAsync();

            // Movements are deduplicated by MovementId before rows are built.
            foreach (var m in movements
                .GroupBy(m => m.MovementId)
                .Select(g => g.First()))
            {
                // The authorization code comes from the delivery document, so all rows of one
                // document share it.
                var authCode = m.DeliveryDocumentDetailsId.DeliveryDocumentId.AuthorizationCode;
                // A document counts as brand partner when it has an authorization code that does
                // not contain "BFA". A null code counts as not brand partner.
                var isBrandPartner = authCode != null && !authCode.Contains("BFA");
                // Example: store S01, document number 123 and row id 4 give "BFA|S01|yy000123|4",
                // where yy is the last two digits of the movement year.
                var chiaveCegid = $"BFA|{m.StoreId.Code}|{m.MovementTime.ToString("yy")}{m.DeliveryDocumentDetailsId.DeliveryDocumentId.DocumentNumber.ToString().PadLeft(6, '0')}|{m.DeliveryDocumentDetailsId.RowId}";
                // Without an authorization code, OrdineRiferimento falls back to the same BFA key
                // without the row part. Brand-partner rows get a null DataReso and have
                // FlagRiferimento set.
                exportRows.Add(new ResoFornitoreExportRow
                {
                    OrdineRiferimento = authCode ?? $"BFA|{m.StoreId.Code}|{m.MovementTime.ToString("yy")}{m.DeliveryDocumentDetailsId.DeliveryDocumentId.DocumentNumber.ToString().PadLeft(6, '0')}",
                    CodiceArticolo = m.StyleId.ProductId.Code,
                    Quantita = m.Quantity,
                    NumeroDelCollo = null,
                    NumeroColli = m.DeliveryDocumentDetailsId.DeliveryDocumentId.PackageCount,
                    CodiceWE = m.StoreId.ExternalCode,
                    Causale = m.CauseId.ExternalCode,
                    ChiaveCegid = chiaveCegid,
                    Fornitore = "2",
                    DataReso = !isBrandPartner ? m.MovementTime.Date : null,
                    CodiceNegozioCegid = m.StoreId.Code,
                    FlagRiferimento = isBrandPartner ? true : false,
                });
            }
            // Grouping by DataReso puts every brand-partner row into one group with a null key,
            // which is passed to CreateCsv as the timestamp.
            var groupedRows = exportRows.GroupBy(row => row.DataReso);
            foreach (var group in groupedRows)
            {
                var fileName = "E100_resofornitore_";
                var list = group.ToList();
                await CreateCsv(list, fileName, group.Key, _onDemandFrom != null);
            }
            if (_onDemandFrom == null)
            {
                // The timestamp is saved after the files are written, so a failure while writing
                // leaves these movements for the next run.
                SetTimestamp(ApiEntity.ResoFornitore, startExportTime);
            }
            // An empty run still moves the timestamp forward and only skips the final log.
            if (!exportRows.Any())
            {
                return;
            }
            LogHelper.LogInfo("Done exporting E100_resofornitore");
        }
        catch (Exception ex)
        {
            string errorMessage = $"Error exporting E100_ResoFornitore: {ex}";
            LogHelper.LogError(errorMessage);
            if (_onDemandFrom == null)
            {
                await SendAlertEmail(BravadorConnector.ApiEntity.ExportErrorEmail, errorMessage, true);
            }
        }
    }
    /// <summary>
    /// Picks the time window for the BI sell-out from the argument. Any other argument does
    /// nothing.
    /// </summary>
    public async Task M13_ExportSellOutForBI(string argument)
    {
        if (argument == "PREV-DAY")
        {
            // The previous calendar day runs from midnight to one millisecond before the next
            // midnight, for example from 00:00:00.000 to 23:59:59.999.
            DateTime startTime = DateTime.Now.AddDays(-1).Date;
            DateTime endTime = startTime.AddDays(1).AddMilliseconds(-1);
            await ExtractSellOuts(startTime, endTime, false);
        }
        else if (argument == "DELTA")
        {
            // The delta window starts at the stored BISellOut timestamp. No try block surrounds
            // this, so if ExtractSellOuts throws, the timestamp stays where it was.
            DateTime startTime = GetTimestamp(ApiEntity.BISellOut, null);
            DateTime endTime = DateTime.Now;
            await ExtractSellOuts(startTime, endTime, false);
            // The new timestamp is the end of this window, so movements certified during the run
            // are covered by the next window.
            SetTimestamp(ApiEntity.BISellOut, endTime);
        }
        else if (argument == "UNITTEST")
        {
            // The test run uses an empty window at the current time and passes true for the third
            // flag.
            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;
            await ExtractSellOuts(startTime, endTime, true);
        }
    }

    /// <summary>
    /// Exports the M13 sell-out rows for the receipt ids loaded by TryGetReceiptIdFromFile, in
    /// chunks of at most 5000 rows. In scheduled mode it marks the movements as exported and
    /// certifies each written file. It then sends a notice email, and if that email fails with one
    /// of two known messages, it runs the whole method again with a higher error count.
    /// </summary>
    public async Task ExtractSellOutsCertified(DateTime startTime, DateTime endTime, bool exportOnDemand = false, int errorCount = 0)
    {
        CheckDirExists(_onDemandConfigFilePath);
        CheckDirExists(_onDemandExportFilePath);
        // When the file is missing this falls back to a fixed list. An empty or unreadable file
        // gives an empty list, and then no movement matches.
        List<Guid> receiptIds = TryGetReceiptIdFromFile();
        LogHelper.LogInfo($"Export M13 HQMOVEMENTS from: {startTime}, to: {endTime}");
        // The base query keeps only movements of the listed receipts that sit on a store-day close
        // and whose receipt status code is "S".
        var query = unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S"
            );
        // The receipt's certify time or its transmission time must fall in the window. The receipt
        // date must be within the last two years up to today. The subfamily must not start with
        // "GNR", and Attribute4 must be missing or other than "NE".
        var movements = await query
            .Where(m => m.ReceiptId != null &&
                    (m.ReceiptId.CertifyTime >= startTime && m.ReceiptId.CertifyTime <= endTime ||
                     m.ReceiptId.TransmissionTime >= startTime && m.ReceiptId.TransmissionTime <= endTime
                    ) && m.ReceiptId.ReceiptDate != null &&
                    m.ReceiptId.ReceiptDate.Value.Date >= DateTime.Now.Date.AddYears(-2) &&
                    m.ReceiptId.ReceiptDate.Value.Date <= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) &&
                    (bool)!m.StyleId.ProductId.ProductSubfamilyId.Code.StartsWith("GNR") &&
                    ((m.StyleId.ProductId.Attribute4Id != null && m.StyleId.ProductId.Attribute4Id.Code != "NE") || m.StyleId.ProductId.Attribute4Id == null) &&
                    ((m.DeliveryDocumentDetailsId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId != null) &&
                   (m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == true ||
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.SourceStoreId.StoreId == 1 ||
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.DestinationStoreId.StoreId == 1) ||
                    ((m.ReceiptId.StoreId.StoreGroup == "EC" ||
                    (m.ReceiptId.StoreId.StoreGroup == "E" && !m.ReceiptId.StoreId.FranchisingType.ToUpper().ToUpper().Contains("BOTTEGHE")) ||
                    (m.DeliveryDocumentDetailsId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == false &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId.SourceStoreId.StoreId == 9)) && exportOnDemand == false
                    ))
            ).ToListAsync();
        // Each listed receipt is looked up and logged. The loop stops at the first id that matches
        // exactly one receipt, after sending at most one alert for it.
        foreach (var receiptId in receiptIds)
        {
            var query1 = unitOfWork.Query<Receipts>()
                .Where(m =>
                     m.ReceiptId != null && m.ReceiptId == receiptId
            );
            // The same query runs again for ToList and again for FirstOrDefault. The count, the
            // log lines and the alert id therefore each come from a separate read.
            var resultCount = await query1.CountAsync();
            query1.ToList().ForEach(rec => LogHelper.LogInfo($@"Receipt whose movements are exported: 
                   ReceiptId: {rec.ReceiptId},
                   StoreDayCloseId: {rec.StoreDayCloseId.StoreDayCloseId},
                   ReceiptDate: {rec.ReceiptDate},
                   NotesField1: {rec.NotesField1},
                   CertifyTime: {rec.CertifyTime},
                   TransmissionTime: {rec.TransmissionTime}"));
            // The alert is sent only after a fixed cut-off time. Before that time every id is just
            // logged.
            if (resultCount == 1 && DateTime.Now > new DateTime(2025, 2, 25))
            {
                var organizaers = new List<string> { "recipient1@mail.example", "recipient2@mail.example", "recipient3@mail.example", "recipient4@mail.example", "recipient5@mail.example", "recipient6@mail.example", "recipient7@mail.example" };
                await SendEmail(EmailOperations.Alert, $"MOVEMENTS FROM M13 will be exported exclusively with the next receipt: {query1.FirstOrDefault().ReceiptId}", false, organizaers);
                break;
            }
        }
        // This is the count after all filters. A receipt may be listed and still contribute no
        // movements.
        LogHelper.LogInfo("Count of movements extracted: " + movements.Count);
        List<SellOutsExportRow> exportRows = new List<SellOutsExportRow>();

        foreach (var movement in movements)
        {
            // The two-digit year comes from the receipt date. For example, a year ending in 24
            // gives "24", which also fills ReceiptTwoDigitYear and Year2.
            var year = movement.ReceiptId.ReceiptDate.Value.Year.ToString().Substring(2);
            // A null package count becomes 0.
            var receiptPackageCount = movement.ReceiptId.PackageCount == null ? 0 : movement.ReceiptId.PackageCount ?? 0;
            var company = movement.StoreId.Code;
            var receiptNumber = movement.ReceiptId.DocumentNumber.ToString().PadLeft(6, '0');
            var isManual = movement.MovementType == "MAN";
            // RefDoc tests the transaction sign first. A manual movement on a receipt with sign 1
            // therefore gets O here, while DocType below gives it M.
            var refDoc = $"{(int)(movement.ReceiptId.TransactionSign == 1 ? MovementTypes.O : isManual ? MovementTypes.M : MovementTypes.C)}{year}{company}{receiptNumber}";
            // Chiave joins the store code, the full receipt year, then the two-digit year with the
            // six-digit receipt number and the movement id padded with zeros to at least 26
            // characters.
            var chiave = $"{company} {movement.ReceiptId.ReceiptDate.Value.Year} {year}{receiptNumber}{movement.MovementId.ToString().PadLeft(26, '0')}";
            // Only stores of group "W" carry ManualPrice. All other rows leave it null.
            var isSpecialStore = movement.StoreId.StoreGroup == "W";
            var isReturn = movement.ReceiptId.TransactionSign == -1;
            var docType = isManual ? MovementTypes.M : isReturn ? MovementTypes.C : MovementTypes.O;
            // Stores without an external code get "<code>_SAP_STORE_CODE" in StoreCode and
            // CustomerCode. WarehouseCode is filled only when the transaction sign is not 1.
            // PosReceiptYear takes the first two characters of NotesField1 when it is set.
            exportRows.Add(new SellOutsExportRow
            {
                Checked = 1,
                PackageCount = receiptPackageCount,
                StoreCode = movement.StoreId.ExternalCode ?? $"{movement.StoreId.Code}_SAP_STORE_CODE",
                ReceiptYear = movement.ReceiptId.ReceiptDate.Value.Year,
                ReceiptTwoDigitYear = Convert.ToInt32(year),
                ReceiptNumber = movement.ReceiptId.DocumentNumber,
                TransmissionDate = movement.ReceiptId.TransmissionTime.Date,
                TransmissionHour = movement.ReceiptId.TransmissionTime.ToString("HH:mm"),
                CertifyTime = movement.ReceiptId.CertifyTime.ToString("HH:mm"),
                DocType = ((int)docType).ToString(),
                RefDoc = refDoc,
                ReceiptTime = movement.ReceiptId.ReceiptTime.ToString("HH:mm"),
                ProductCode = movement.StyleId.ProductId.Code,
                Qty = Math.Abs(movement.Quantity),
                GrossUnitPriceVatIncluded = movement.GrossUnitValueVatIncluded,
                MovementValueVatExcluded = movement.MovementValueVatExcluded,
                ReceiptVatPercentage = movement.ReceiptVatRate,
                VatRate = movement.VatRate,
                Chiave = chiave,
                ManualPrice = isSpecialStore ? movement.GrossUnitValueVatIncluded : null,
                DirectorDiscount = 0,
                CustomerCode = movement.StoreId.ExternalCode ?? $"{movement.StoreId.Code}_SAP_STORE_CODE",
                Year2 = Convert.ToInt32(year),
                Company2 = movement.StoreId.Code,
                ReceiptNumber2 = receiptNumber,
                CustomerOrder = 0,
                RowId = movement.RowID ?? 0,
                MovementValueIncludingRowDiscounts = Math.Abs(movement.MovementValueIncludingRowDiscounts),
                TicketNumber = movement.ReceiptId.TabletId.Code,
                MovementId = movement.MovementId.ToString(),
                WarehouseCode = movement.ReceiptId.TransactionSign != 1 ? MergeReceiptStoreCode(movement.ReceiptId.StockEffectsFromStoreId) : "",
                TransactionNumber = movement.ReceiptId.TransactionNumber,
                DocumentTypeId = movement.ReceiptId.DocumentTypeId.DocumentTypeId,
                StoreId = movement.ReceiptId.StoreId.Code,
                OriginalReceiptNumber = movement.OriginalReceiptNumber.ToString(),
                OriginalReceiptYear = movement.OriginalReceiptDate?.Year.ToString() ?? movement.ReceiptId.ReceiptDate.Value.Year.ToString(),
                OriginalReceiptTime = movement.OriginalReceiptTime != null ? $"{movement.OriginalReceiptTime.Value:HH:mm}" : $"{movement.ReceiptId.ReceiptTime:HH:mm}",
                OriginalReceiptVatTaxCode = $"{movement.StyleId.ProductId.VatId.Name}{movement.StyleId.ProductId.Code}",
                PriceListId = $"{movement.ReceiptId.StoreId.Code}_{movement.StoreId.Code}",
                VatPercentageRate = movement.ReceiptVatRate,
                PosReceiptYear = movement.ReceiptId.NotesField1 != null ? movement.ReceiptId.NotesField1.Substring(0, 2) : year,
                DocumentId = movement.GlobalOriginDocumentId != null ? movement.GlobalOriginDocumentId.DocumentNumber.ToString() : "",
                IsDiscount = movement.MovementDiscountsCollection.Sum(x => x.DiscountValue) > 0 ? 1 : 0
            });
        }
        // Receipt numbers are matched together with the store code, so only V receipts of the
        // exported stores are certified.
        var exportedSaleDocumentIds = exportRows.Select(a => int.Parse(a.ReceiptNumber2)).ToList();
        // The list stays empty when no rows were built, so SetCertification gets an empty list in
        // that case.
        List<string> exportedSaleDocuments = new List<string>();
        if (exportedSaleDocumentIds.Count > 0)
        {
            // ReceiptNumber2 is the zero-padded number, so int.Parse turns "000042" back into 42.
            // The database only filters by number, type "V" and a transmission time, and the
            // store-and-number match is done in memory afterwards.
            var query2 = unitOfWork.Query<ZalleVel.MELRATRA.Receipts>()
                .Where(m => exportedSaleDocumentIds.Contains(m.DocumentNumber)
                       && m.TransmissionTime != null
                       && m.DocumentTypeId.DocumentTypeId == "V"
                       );
            // Each certified document name is built from a "C" prefix for multi-brand stores,
            // "8_", the external or internal store code, the two-digit transmission year, the
            // six-digit number, the certify time as HHmmss, "1" and "6300".
            exportedSaleDocuments = (await query2.ToListAsync())
                .Where(document => exportRows.Any(r => r.StoreId == document.StoreId.Code && int.Parse(r.ReceiptNumber2) == document.DocumentNumber))
                .Select(document =>
                FileNameBuilder.Base.Add($"{(document.StoreId.IsMultiBrand ? "C" : "")}8_")
                .Add(document.StoreId.ExternalCode ?? document.StoreId.Code)
                .Add(document.TransmissionTime.Year.ToString().Substring(2))
                .Add(document.DocumentNumber.ToString().PadLeft(6, '0'))
                .Add($"{document.CertifyTime:HHmmss}")
                .Add("1").Add("6300")
                .Build()).ToList();
        }
        // Rows are split by moving everything past the first 5000 of the last list into a new
        // list. For example, 12,000 rows become lists of 5000, 5000 and 2000.
        List<List<SellOutsExportRow>> exportRowsLists = new List<List<SellOutsExportRow>>() { exportRows };
        while (exportRowsLists[^1].Count > 5000)
        {
            var toMerge = exportRowsLists[^1].Skip(5000).ToList();
            exportRowsLists[^1] = exportRowsLists[^1].Take(5000).ToList();
            exportRowsLists.Add(toMerge);
        }
        // el counts the written chunks. It numbers the scheduled file names and, when it is still
        // 0 at the end, stops the email.
        var el = 0;
        string fileName = "";
        foreach (var row in exportRowsLists)
        {
            // With no rows there is one empty list. It is skipped, so no file is written and no
            // marking, certification or email happens.
            if (row.Count > 0)
            {
                el = el + 1;
                if (!exportOnDemand)
                {
                    // The scheduled name uses the store code and certify time of the first row in
                    // the chunk, plus the chunk number.
                    fileName = FileNameBuilder.Base.Add("M13_")
                    .Add(row[0].StoreCode)
                    .Add($"{row[0].CertifyTime:HHmmss}")
                    .Add("8").Add("6300")
                    .Add(el.ToString())
                    .Build();
                }
                else
                {
                    // Every on-demand chunk uses the same name: the current year followed by
                    // "M13_".
                    fileName = DateTime.Now.Year + "M13_";
                }
                // yearCustomFilePath is passed as -1 and the timestamp as null. The returned
                // object is used below only for its Signature.
                var csvExport = await CreateCsv(row, filePath: fileName, timestamp: null, suffix: ".csv", exportOnDemand: exportOnDemand, yearCustomFilePath: -1);
                // Marking and certification run only for scheduled exports whose CSV came back
                // non-null.
                if (!exportOnDemand && csvExport != null)
                {
                    // The full movement list is marked after each chunk, not just the chunk's own
                    // rows, so with several chunks the same movements are marked more than once.
                    await MarkDocumentsAsExported(movements);
                    await SetCertification(@"Certify_MagicposCore", csvExport.Signature, @"content\Certification\Magicpos", null, exportedSaleDocuments);
                }
            }
        }
        // The email is skipped once errorCount goes above 10, which also stops any further retry.
        if (el > 0 && errorCount <= 10)
        {
            var emailbody = $@"Export for excel reports completed, the filename is: {fileName}";
            try
            {
                await SendEmail(EmailOperations.Alert, emailbody);
            }
            catch (Exception e)
            {
                // Only the two listed messages cause a retry. Any other email error is dropped
                // silently.
                if (e.Message == "Message delivery failed." || e.Message == "General Error")
                {
                    await Task.Delay(5000);
                    // The retry repeats the whole extraction, including writing, marking and
                    // certification, after a 5-second wait.
                    await ExtractSellOutsCertified(startTime, endTime, exportOnDemand, errorCount + 1);
                }
            }
        }
    }

    /// <summary>
    /// Reads receipt GUIDs from ReceiptIDs.txt in the on-demand config folder, one per line. When
    /// that file does not exist it returns a fixed list instead.
    /// </summary>
    private List<Guid> TryGetReceiptIdFromFile()
    {
        CheckDirExists(_onDemandConfigFilePath);
        CheckDirExists(_onDemandExportFilePath);
        List<Guid> listGuids = new List<Guid>();
        // The file name is fixed, so only this one file in the folder is read.
        string filePath = Path.Combine(_onDemandConfigFilePath, "ReceiptIDs.txt");
        if (File.Exists(filePath))
        {
            try
            {
                string[] lines = File.ReadAllLines(filePath);
                // Parse each line as a GUID
                foreach (string line in lines)
                {
                    // Blank and whitespace-only lines are skipped without a log entry.
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        try
                        {
                            // Surrounding spaces are trimmed before parsing. Any format Guid
                            // accepts works, and a line that fails is logged and skipped.
                            Guid parsedGuid = new Guid(line.Trim());
                            listGuids.Add(parsedGuid);
                        }
                        catch (FormatException)
                        {
                            LogHelper.LogInfo("Invalid GUID format: " + line);
                        }
                    }
                }
                LogHelper.LogInfo($"Loaded {listGuids.Count} GUIDs from {filePath}");
            }
            catch (Exception e)
            {
                // If reading the file fails, the method logs the error and returns an empty list.
                LogHelper.LogError("Error reading GUIDs file: " + e.Message);
            }
        }
        else
        {
            // The fallback ids are logged one per line, so the run shows which receipts it used.
            listGuids = new List<Guid>() {
                new Guid("B201D253-99CD-4083-9229-5B777D9C451A"),
                new Guid("B8E9ED87-4535-43B3-80CC-65785FDFFD46"),
                new Guid("6848A201-8E17-4E6D-8B7A-870173937AB2"),
                new Guid("40196CA7-5917-4724-9867-9AAF089D849F"),
                new Guid("71717773-9126-4F79-9E68-9EEBF598781A"),
                new Guid("28E75AF6-B85B-46C8-A7E5-D24E4A26D5C2"),
                new Guid("A6090AEA-7845-4508-B766-3330C23E34F1"),
                new Guid("1A61D3CF-832E-407D-8C40-5E7BE765B82C"),
                new Guid("24857AAE-E83E-43C1-93FE-9F8E32C45747"),
                new Guid("82BB0EB2-E7C3-465C-9429-E65DDE57A330"),
                new Guid("986EEAF3-230B-48EF-B859-8AA99E1A4AFF"),
                new Guid("DB4B0555-032E-4B5C-8E13-9B971A10605C"),
                new Guid("A1922BD1-462C-4D36-96BC-A3642AF31FBF"),
                new Guid("5721B1FE-A23D-45A7-80ED-EDA70F219D80"),
                new Guid("97828B27-CB5B-4464-ACA4-E6D675F188F3"),
                new Guid("36BBD63C-CFD3-4CF5-BD2B-A43995735407"),
                new Guid("1983DCCC-B0E9-4B35-8473-84D4EF3B1C44"),
                new Guid("5B724442-0394-4230-A5DC-000974F5A318"),
                new Guid("04904D23-3D62-4B4E-930C-3B6520CD1F50"),
                new Guid("0008A4F6-4FFB-4F33-9160-D982C95E7700"),
                new Guid("3D67449A-2BD7-48E3-AA35-FF7E2CE13BF2")
            };
            LogHelper.LogInfo("GUIDs file not found: " + filePath + ". The receipts for certifing the export will be exported:" + string.Join(Environment.NewLine, listGuids));
        }
        return listGuids;
    }
    /// <summary>
    /// Sums MovementValueVatExcluded for the qualifying movements of the given receipts. A chain of
    /// checks follows the sum, and the total is returned only when every check passes; otherwise
    /// the method logs the first failing check and returns 0.
    /// </summary>
    public async Task<decimal> CalculateTotalValueAsync(List<Guid> receiptIds)
    {
        // result is the set of movements of the listed receipts that are on a day close with
        // status "S". Every later query narrows this base.
        var result = await unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S"
            ).ToListAsync();
        // The query is deferred by AsEnumerable. It actually runs inside the try block below, so a
        // failure while reading is caught there too.
        var movements = unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S" &&
                    (m.DeliveryDocumentDetailsId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId != null &&
                    (m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == true ||
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.SourceStoreId.StoreId == 1 ||
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.DestinationStoreId.StoreId == 1) ||
                   (m.ReceiptId.StoreId.StoreGroup == "E" ||
                    m.ReceiptId.StoreId.StoreGroup == "EC" ||
                    (m.DeliveryDocumentDetailsId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == false &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId.SourceStoreId.StoreId == 9)))
            ).AsEnumerable().GroupBy(x => x.MovementId).Select(v => v.First());
        // lastMovement records the most recent movement added, so the alert can name the receipt
        // and store where the sum stopped.
        Movements lastMovement = null;
        decimal totalValue = 0;
        try
        {
            // Decimal addition throws OverflowException when the sum goes past Decimal.MaxValue.
            // That is the case the alert text describes.
            foreach (Movements movement in movements)
            {
                lastMovement = movement;
                totalValue += movement.MovementValueVatExcluded;
            }
        }
        catch (Exception ex)
        {
            // If the sum fails, totalValue keeps the partial sum and the checks below still run.
            await SendAlertEmail(BravadorConnector.ApiEntity.ExportErrorEmail, $"Too much receiptId certified!! - Export services paused | Body message: Problem with receipt: {lastMovement.ReceiptId.ReceiptId} in store: {lastMovement.ReceiptId.StoreId.Code} - Accumulated value with Decimal.MaxValue: {totalValue}, with receipt value {lastMovement.MovementValueVatExcluded}. ");
            // After the alert, the services of connector type "MAGICPOS" are paused until the
            // given time.
            await AuthorizationServices.HandleServicesByConnectorTypeAsync("MAGICPOS", ServiceState.PAUSE, new DateTime(2025, 3, 4));
        }
        // result2 holds movements of group "E" stores that are outside franchising type "BOTTEGHE"
        // or are multi-brand.
        var result2 = await unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S"
                    && m.ReceiptId.StoreId.StoreGroup == "E"
                    && (!m.ReceiptId.StoreId.FranchisingType.ToUpper().ToUpper().Contains("BOTTEGHE") || m.ReceiptId.StoreId.IsMultiBrand == true)
            ).ToListAsync();
        // result3 holds movements with no delivery document.
        var result3 = await unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S" && m.DeliveryDocumentDetailsId == null
            ).ToListAsync();
        // result4 holds movements whose delivery document has TaxableDestination null.
        var result4 = await unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S" && m.DeliveryDocumentDetailsId != null &&
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == null
            ).ToListAsync();
        // result5 uses the same delivery-document and EC or store-id-9 conditions as the sum,
        // without the group "E" case, and is deduplicated by MovementId.
        var result5 = unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId.ReceiptId) &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S" &&
                    ((m.DeliveryDocumentDetailsId != null &&
                    (m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == true ||
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.SourceStoreId.StoreId == 1 ||
                    m.DeliveryDocumentDetailsId.DeliveryDocumentId.DestinationStoreId.StoreId == 1)) ||
                    ((m.ReceiptId.StoreId.StoreGroup == "EC" ||
                    (m.DeliveryDocumentDetailsId != null &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId.TaxableDestination == false &&
                     m.DeliveryDocumentDetailsId.DeliveryDocumentId.SourceStoreId.StoreId == 9))
                    ))
            ).AsEnumerable().GroupBy(x => x.MovementId).Select(v => v.First()).ToList();
        // Each result set becomes a set of receipt ids, so the checks below compare receipts and
        // not movements.
        var result6Set = result2.Select(ra => ra.ReceiptId.ReceiptId).ToHashSet();
        var result7 = result5.Select(ra => ra.ReceiptId.ReceiptId).ToHashSet();
        var result8 = result.Select(ra => ra.ReceiptId.ReceiptId).ToHashSet();
        var result9Set = result3.Select(ra => ra.ReceiptId.ReceiptId).ToHashSet();
        var result10Set = result4.Select(ra => ra.ReceiptId.ReceiptId).ToHashSet();
        // After this step result6Set holds the receipts that have both a group-E movement and a
        // movement without a delivery document.
        result6Set.IntersectWith(result9Set);
        // After this step result8 holds the receipts that have a movement whose delivery document
        // has a null TaxableDestination.
        result8.IntersectWith(result10Set);
        // result11 counts movements without a delivery document whose receipt is in both
        // intersections but not in result7. The receipt-id filter is left out, but both
        // intersections come only from the given ids.
        var result11 = await unitOfWork.Query<Movements>()
            .Where(m => m.ReceiptId != null &&
                    m.ReceiptId.StoreDayCloseId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId != null &&
                    m.ReceiptId.StatusId.Code == "S" &&
                    (!m.ReceiptId.StoreId.FranchisingType.ToUpper().ToUpper().Contains("BOTTEGHE") || m.ReceiptId.StoreId.IsMultiBrand == true) &&
                    !result7.Contains(m.ReceiptId.ReceiptId) && m.DeliveryDocumentDetailsId == null &&
                    result6Set.Contains(m.ReceiptId.ReceiptId) && result8.Contains(m.ReceiptId.ReceiptId)
            ).CountAsync();
        var query1 = unitOfWork.Query<Receipts>()
            .Where(m => m.ReceiptId != null &&
                    receiptIds.Contains(m.ReceiptId));
        // This counts the distinct store-day closes among the given receipts. It is 0 when none of
        // the ids exists.
        var countValDist = (await query1.ToListAsync()).Select(a => a.StoreDayCloseId.StoreDayCloseId).Distinct().Count();
        // The checks run in order and only the first failing one is logged. For example, when no
        // store passes the group-E test, the BOTTEGHE message is logged even if later checks would
        // also fail.
        if (countValDist == 0 || result.Count == 0)
        {
            LogHelper.LogInfo("ExportMovementsReceiptId Count of receipts ids given: " + receiptIds.Count + " ----> POST SERVICE CHECKS FAILED");
        }
        else if (result2.Count == 0)
        {
            LogHelper.LogInfo("ExportMovementsReceiptId Count of receipts ids given: " + receiptIds.Count + " -> All store movements have attribute type != BOTTEGHE!");
        }
        else if (result3.Count == 0)
        {
            LogHelper.LogInfo("ExportMovementsReceiptId Count of receipts ids given: " + receiptIds.Count + " -> Movements are associated to a delivery document!");
        }
        else if (result4.Count == 0)
        {
            LogHelper.LogInfo("ExportMovementsReceiptId Count of receipts ids given: " + receiptIds.Count + " -> Movements are associated to a delivery document with TaxableDestination = null!");
        }
        else if (result7.Count == 0)
        {
            LogHelper.LogInfo("ExportMovementsReceiptId Count of receipts ids given: " + receiptIds.Count + " -> 0 receipts matched correctly the ExportMovementsReceiptId TaxableDestination-wise");
        }
        else if (result11 > 0)
        {
            LogHelper.LogInfo("ExportMovementsReceiptId Count of receipts ids given: " + receiptIds.Count + " -> " + result11 + "receipts matched correctly RS and SR conditions WHERE INTERSECT is TRUE");
        }
        else
        {
            // This is reached only when every check passes: the day closes and movements exist,
            // result2, result3, result4 and result7 are all non-empty, and result11 is 0.
            return totalValue;
        }
        // Every failed check ends here, so a return value of 0 cannot be told apart from a real
        // total of zero.
        return 0;
    }
}
