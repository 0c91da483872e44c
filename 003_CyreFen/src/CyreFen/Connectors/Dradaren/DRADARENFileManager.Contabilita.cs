/*
 * Builds the daily accounting export for company 1's single-brand stores, leaving out store 1. For
 * each selected store-day close it loads signed receipt payments, then writes one row per payment
 * type plus a negative "T" balancing row. Non-invoiced sales are grouped per day, and invoiced
 * sales per invoice. All rows are split into one CSV per calendar day through CreateCsv. The
 * closes come either from the on-demand date range or from those not yet marked exported under
 * "CONT"; only scheduled runs mark them afterwards and send an alert on failure, and any exception
 * is logged and not rethrown.
 */
using CsvHelper;
using CsvHelper.Configuration;
using DevExpress.Data.Helpers;
using DevExpress.Xpo;
using CyreFen.Connectors.Dradaren.Models;
using CyreFen.Connectors.Dradaren.Models.XSource;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors.Dradaren;

public partial class DRADARENFileManager : BravadorConnector
{
    /// <summary>
    /// Uses the shared unitOfWork and the _onDemandFrom, _exportFilePath and _saveExportFilePath
    /// fields; whether _onDemandFrom has a value switches between a date-range run and a scheduled
    /// incremental run.
    /// </summary>
    public async Task ExportContabilita()
    {
        try
        {
            LogHelper.LogInfo("Exporting Contabilita");

            CheckDirExists(_exportFilePath);
            CheckDirExists(_saveExportFilePath);

            var documentServices = new DocumentServices(unitOfWork);

            List<ContabilitaExportRow> contabilitaExportRows = new();

            // Without _onDemandFrom, only closes not yet recorded as exported under "CONT" are
            // selected, the same code the marking step below writes.
            var query = _onDemandFrom.HasValue
                ? GetStoreDayClosesBetweenDates()
                : GetStoreDayClosesNotExported("CONT");

            var storeDayCloses = query.Where(s => s.StoreId.CompanyId.CompanyId == 1 && s.StoreId.StoreId != 1 &&
                                                  !s.StoreId.IsMultiBrand);
            List<ReceiptPaymentsExport> notInvoicedReceipts = new();
            List<ReceiptPaymentsExport> invoicedReceipts = new();

            foreach (var storeDayClose in storeDayCloses)
            {
                LogHelper.LogInfo(
                    $"Exporting Contabilita for store {storeDayClose.StoreId.Code} and store-day close {storeDayClose.StoreDayCloseId}");
                // The commitente code is fetched before the receipts check, so it is looked up
                // even for closes that are then skipped.
                string sap_commitente = await GetSapCommitente(storeDayClose.StoreId.StoreId);
                // A close with no receipts adds no rows, but on scheduled runs it is still marked
                // exported, because the marking loop walks every entry of storeDayCloses.
                if (!unitOfWork.Query<Receipts>().Any(r => r.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId))
                {
                    continue;
                }

                // The accounting day is the opening time's date, falling back to the certify time;
                // the marking step uses CertifyTime's date instead.
                DateTime day = (storeDayClose.OpenDayTime ?? storeDayClose.CertifyTime).Date;

                // Candidate invoiced payments are nonzero, have a payment code other than "Z", and
                // sit on receipts with no movement whose product Attribute4 code is "NE". Invoice
                // number is not checked here; rows without one are dropped at grouping. Amount is
                // multiplied by TransactionSign, so a payment of 30 with sign -1 becomes -30.
                var invoicedReceiptsL = await unitOfWork.Query<ReceiptPayments>()
                    .Where(rp => rp.ReceiptId.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId
                                 && rp.Amount != 0
                                 && rp.PosPaymentTypeId.ExternalCode != "Z"
                                 && !rp.ReceiptId.MovementsCollection.Any(c =>
                                     c.StyleId.ProductId.Attribute4Id != null &&
                                     c.StyleId.ProductId.Attribute4Id.Code == "NE"))
                    .Select(rp => new ReceiptPaymentsExport
                    {
                        Day = day,
                        SapCommitente = sap_commitente,
                        PosPaymentTypeExternalCode = rp.PosPaymentTypeId.ExternalCode,
                        Amount = rp.Amount * rp.ReceiptId.TransactionSign,
                        InvoiceNumber = rp.ReceiptId.InvoiceNumber,
                        InvoiceDate = rp.ReceiptId.InvoiceDate,
                        Currency = rp.ReceiptId.StoreId.CountryId.CurrencyId.CurrencyId,
                        StoreId = storeDayClose.StoreId
                    }).ToListAsync();

                invoicedReceipts.AddRange(invoicedReceiptsL);

                // Non-invoiced candidates use a different payment filter: voucher and NOT_PAID
                // categories are excluded while code "Z" is kept, with the same "NE" exclusion;
                // rows carrying an invoice number are dropped later.
                var notInvoicedReceipt = await unitOfWork.Query<ReceiptPayments>()
                    .Where(rp => rp.ReceiptId.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId
                                 && rp.Amount != 0
                                 && rp.PosPaymentTypeId.CategoryCode != "VOUCHER"
                                 && rp.PosPaymentTypeId.CategoryCode != "NOT_PAID"
                                 && !rp.ReceiptId.MovementsCollection.Any(c =>
                                     c.StyleId.ProductId.Attribute4Id != null &&
                                     c.StyleId.ProductId.Attribute4Id.Code == "NE"))
                    .Select(rp => new ReceiptPaymentsExport
                    {
                        Day = day,
                        SapCommitente = sap_commitente,
                        PosPaymentTypeExternalCode = rp.PosPaymentTypeId.ExternalCode,
                        Amount = rp.Amount * rp.ReceiptId.TransactionSign,
                        InvoiceNumber = rp.ReceiptId.InvoiceNumber,
                        InvoiceDate = rp.ReceiptId.InvoiceDate,
                        Currency = rp.ReceiptId.StoreId.CountryId.CurrencyId.CurrencyId,
                        StoreId = storeDayClose.StoreId
                    }).ToListAsync();

                notInvoicedReceipts.AddRange(notInvoicedReceipt);
            }

            //non invoice
            var notInvoicedContabilitaExportRows = notInvoicedReceipts.Where(r => r.InvoiceNumber == null)
                .GroupBy(x => new { x.PosPaymentTypeExternalCode, x.Day, x.SapCommitente, x.StoreId }).Select(g =>
                    new ContabilitaExportRow
                    {
                        CodiceCliente = g.Key.SapCommitente,
                        Data = g.Key.Day,
                        TipoPagamento = g.Key.PosPaymentTypeExternalCode,
                        Importo = g.Sum(x => x.Amount),
                        Divisa = g.First().Currency,
                        RefDocNo = $"1{g.Key.Day:yyMMdd}{g.Key.StoreId.ExternalCode.Substring(2, 8)}9"
                    }).ToList();
            // One row per payment type, day, commitente and store holds the summed signed amount.
            // RefDocNo is "1", the six-digit yyMMdd day, eight characters of the store's
            // ExternalCode from position 2, and "9". ExternalCode therefore needs at least ten
            // characters, or Substring throws and the whole export lands in the catch.
            contabilitaExportRows.AddRange(notInvoicedContabilitaExportRows);

            //all single shop

            var allSingleShop = notInvoicedReceipts.Where(r => r.InvoiceNumber == null)
                .GroupBy(x => new { x.Day, x.SapCommitente, x.StoreId }).Select(g =>
                    new ContabilitaExportRow
                    {
                        CodiceCliente = g.Key.SapCommitente,
                        Data = g.Key.Day,
                        TipoPagamento = "T",
                        Importo = -g.Sum(x => x.Amount),
                        Divisa = g.First().Currency,
                        RefDocNo = $"1{g.Key.Day:yyMMdd}{g.Key.StoreId.ExternalCode.Substring(2, 8)}9"
                    }).ToList();

            // One "T" row per day, commitente and store carries the negated total under the same
            // RefDocNo, so each document nets to zero: payments of 100 and 50 give rows 100, 50
            // and T -150.
            contabilitaExportRows.AddRange(allSingleShop);

            // INVOICED
            var invoiceNumberGroups = invoicedReceipts
                .Where(r => r.InvoiceNumber != null)
                .GroupBy(x => new { x.InvoiceNumber, x.Day, x.SapCommitente, x.StoreId });

            // Each invoice group, keyed by invoice number, day, commitente and store, becomes its
            // own document made of payment rows and a "T" row.
            foreach (var group in invoiceNumberGroups)
            {
                var firstGrouptInvoice = group.First();

                // The store id is recovered by matching the commitente against
                // StoreSetup.ParameterValue; with no match, FirstOrDefault returns null and the
                // dereference throws into the catch.
                int storeId = unitOfWork.Query<StoreSetup>()
                    .FirstOrDefault(s => s.ParameterValue == firstGrouptInvoice.SapCommitente).StoreId.StoreId;

                // The movement is matched on invoice number, date and store, and must exist,
                // because its ReturnProductMovementId is read next.
                var movInvoice = unitOfWork.Query<Movements>()
                    .FirstOrDefault(m => m.InvoiceNumber == firstGrouptInvoice.InvoiceNumber &&
                                         m.InvoiceDate == firstGrouptInvoice.InvoiceDate &&
                                         m.StoreId.StoreId == storeId);

                string? saleInvoiceNumberForReturn = null;
                // For a return whose original sale has an invoice number, RefDocNo becomes "4" +
                // sale invoice + "_" + return invoice; otherwise it is "3" + invoice number.
                if (movInvoice.ReturnProductMovementId != null)
                {
                    var movReturnedInvoice =
                        unitOfWork.GetObjectByKey<Movements>(movInvoice.ReturnProductMovementId);
                    if (movReturnedInvoice.InvoiceNumber != null)
                    {
                        saleInvoiceNumberForReturn = movReturnedInvoice.InvoiceNumber;
                    }
                }

                // Map each receipt‐payment row
                var rows = group.Select(g => new ContabilitaExportRow
                {
                    CodiceCliente = "FT" + g.SapCommitente.Substring(2, 8),
                    Data = g.Day,
                    TipoPagamento = g.PosPaymentTypeExternalCode switch
                    {
                        "ZVOUCHERRESO" => "Z",
                        "ZGIFTCARD" => "X",
                        "DP" => "V",
                        _ => g.PosPaymentTypeExternalCode
                    },
                    Importo = g.Amount,
                    Divisa = g.Currency,
                    RefDocNo = saleInvoiceNumberForReturn != null
                        ? $"4{ saleInvoiceNumberForReturn}_{firstGrouptInvoice.InvoiceNumber}"
                        : $"3{firstGrouptInvoice.InvoiceNumber}"
                }).ToList();

                // Mapped rows use CodiceCliente "FT" plus eight characters of the commitente from
                // position 2. Payment codes are remapped as ZVOUCHERRESO to Z, ZGIFTCARD to X and
                // DP to V, and all others pass through.
                contabilitaExportRows.AddRange(rows);
                

                // The balancing "T" row copies client, day, currency and RefDocNo from the first
                // mapped row; a group always has at least one element, so First cannot fail here.
                var dayRow = rows.First();
                contabilitaExportRows.Add(new ContabilitaExportRow
                {
                    CodiceCliente = dayRow.CodiceCliente,
                    Data = dayRow.Data,
                    TipoPagamento = "T",
                    // negative grand‑total
                    Importo = -rows.Sum(x => x.Importo),
                    Divisa = dayRow.Divisa,
                    RefDocNo = dayRow.RefDocNo
                });
            }

            if (contabilitaExportRows.Any())
            {
                // Invoiced and non-invoiced rows together are split by the calendar date of Data,
                // giving one CSV per day, sorted by client code and then date.
                var groupedByDay = contabilitaExportRows.GroupBy(row => row.Data.Date);

                foreach (var grouped in groupedByDay)
                {
                    var name = "E020_contabilita_";
                    var models = grouped.OrderBy(row => row.CodiceCliente)
                        .ThenBy(row => row.Data).ToList();

                    // The last argument tells CreateCsv whether this is an on-demand run.
                    await CreateCsv(models, name, grouped.Key, _onDemandFrom != null);
                }

                LogHelper.LogInfo("Done exporting E020_contabilita");
            }

            if (_onDemandFrom == null)
            {
                // Marking runs after the CSV files are written, so a failure while writing leaves
                // these days unmarked and a scheduled run selects them again.
                foreach (var storeDayClose in storeDayCloses)
                {
                    // The export record stores the store code, the close's Notes, CertifyTime's
                    // date and the close id as text.
                    await documentServices.MarkDocumentAsExported("CONT", storeDayClose.StoreId.Code,
                        storeDayClose.Notes, storeDayClose.CertifyTime.Date,
                        storeDayClose.StoreDayCloseId.ToString(), null);
                }
            }

            documentServices = null;
            contabilitaExportRows = null;
            storeDayCloses = null;
            notInvoicedReceipts = null;
            invoicedReceipts = null;
        }
        catch (Exception exc)
        {
            var error = $"Error exporting E020_Contabilita: {exc}";
            LogHelper.LogError(error);
            // On-demand runs only log the error; scheduled runs also email the configured
            // export-error address, and in both cases the method returns normally.
            if (_onDemandFrom == null)
            {
                await SendAlertEmail(IposConnector.ApiEntity.ExportErrorEmail, error, true);
            }
        }
    }
}
