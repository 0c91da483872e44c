/*
 * Moves data between the store database and CSV files: sell-out and expense-note rows are exported
 * per store-day close, order status changes are exported per order action, and pick files are read
 * back into orders. The two E0xx exports read closes not yet exported under their own document
 * kind, build rows from receipts and movements, group them by movement date and pass each group to
 * CreateCsv, which writes a main and a save copy. The import reads each matching file and folds
 * its rows into one OrderDto through CreateOrdersFromFile and MapOrderDto. It then saves that
 * order through OrderService and moves the file away. All methods share unitOfWork and the folder
 * fields of the class, and _onDemandFrom changes output folders, close marking and alert mails for
 * the E0xx exports.
 */
using CsvHelper;
using CsvHelper.Configuration;
using DevExpress.Xpo;
using CyreFen.ConnectorsServices;
using CyreFen.Connectors.Dradaren.Models;
using CyreFen.Util;
using ZalleVel.MELRATRA;
using ZalleVel.Util.Xpo;
using SydaBex.Models;
using SydaBex.Services;
using SydaBex.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace CyreFen.Connectors.Dradaren
{
    public partial class DRADARENFileManager : BravadorConnector
    {
        /// <summary>
        /// Export SellOut
        /// </summary>
        /// <returns></returns>
        public async Task E090_ExportSellOut()
        {
            // An exception thrown before the marking loop leaves every close of this run unmarked,
            // so the next scheduled run reads them again. The catch below only logs it, and mails
            // it outside on-demand mode.
            try
            {
                LogHelper.LogInfo($"Exporting SellOut");
                // Only the main and save folders are checked here; on-demand output goes to
                // _onDemandExportFilePath, which this method does not check.
                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);
                DocumentServices documentServices = new DocumentServices(unitOfWork);
                List<SellOutExportRow> exportRows = new List<SellOutExportRow>();
                // Closes not yet exported under the "SELLOUT" kind. The same list is marked at the
                // end, so a close is marked even when its query yields no rows.
                var storeDayCloses = GetStoreDayClosesNotExported("SELLOUT");
                foreach (var storeDayClose in storeDayCloses)
                {
                    LogHelper.LogInfo($"Exporting Sell Out for store {storeDayClose.StoreId.Code} and store-day close {storeDayClose.StoreDayCloseId}");
                    // Selects sale movements of this close: a receipt is attached, the cause group
                    // is "BC", the subfamily is not "GNR", and Attribute4 is either absent or not
                    // "NE".
                    var query = await unitOfWork.Query<Movements>()
                        .Where(m => m.ReceiptId != null &&
                                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId &&
                                    m.CauseId.CauseGroupId.Code == "BC" &&
                                    m.StyleId.ProductId.ProductSubfamilyId.Code != "GNR" &&
                                    ((m.StyleId.ProductId.Attribute4Id != null && m.StyleId.ProductId.Attribute4Id.Code != "NE") || m.StyleId.ProductId.Attribute4Id == null))
                        .ToListAsync();
                    // Runs before the rows below copy StoreId.ExternalCode into ClienteCodice.
                    GuardStoreExternalCode(storeDayClose.StoreId);
                    // The int cast drops the fraction of the quantity, so 2.5 becomes 2 and -1.5
                    // becomes -1. Data keeps only the date and serves as the grouping key, while
                    // DataOra keeps the time as text. CodiceSocio stays null when there is no
                    // fidelity card.
                    List<SellOutExportRow> records = query.Select(m => new SellOutExportRow()
                        {
                            Data = m.MovementTime.Date,
                            DataOra = m.MovementTime.ToString("dd/MM/yyyy HH:mm:ss"),
                            Scontrino = m.ReceiptNumber,
                            ClienteCodice = m.StoreId.ExternalCode,
                            CodiceArticolo = m.StyleId.ProductId.Code,
                            Quantita = (int)m.Quantity,
                            TotaleIvato = m.NetRowValueVatIncluded,
                            IsEliminato = 0,
                            CodiceSocio = m.FidelityCardId != null ? m.FidelityCardId.CardBarcode : null
                        }).ToList();
                    exportRows.AddRange(records);
                }
                // Rows from different closes and stores that share a movement date go into the
                // same file, and a close with movements on two dates is split across two files.
                var grouped = exportRows.GroupBy(row => row.Data);

                foreach (var group in grouped)
                {
                    // CreateCsv adds its own "_", so names take the form
                    // E090_sellout__yyyyMMdd_HH_mm_ssfff.csv. The date part comes from the group
                    // key and the time part from the clock.
                    var fileName = "E090_sellout_";
                    var list = group.ToList();
                    // The on-demand flag goes in as the onDemand argument, which sends both the
                    // main and the save copy into the on-demand folder.
                    await CreateCsv(list, fileName, group.Key, _onDemandFrom.HasValue);
                }
                // The close is marked as exported, under the date part of its certification time,
                // only in scheduled mode and after its file is written. An on-demand run can
                // repeat the same closes without hiding them from the next scheduled export.
                if (!_onDemandFrom.HasValue)
                    foreach (var storeDayClose in storeDayCloses)
                        await documentServices.MarkDocumentAsExported("SELLOUT", storeDayClose.StoreId.Code, storeDayClose.Notes, storeDayClose.CertifyTime.Date, storeDayClose.StoreDayCloseId.ToString());
                // Marking has already run by this point, so a run with no rows still marks its
                // closes and only skips the final log line.
                if (!exportRows.Any())
                    return;
                LogHelper.LogInfo("Done exporting E090_sellout");
            }
            catch (Exception ex)
            {
                var errorMsg = "Error exporting E090_Sellout: " + ex;
                LogHelper.LogError(errorMsg);
                // On-demand runs only log the error; scheduled runs also mail it to the export
                // error address.
                if (!_onDemandFrom.HasValue)
                    await this.SendAlertEmail(ApiEntity.ExportErrorEmail, errorMsg, true);
            }
        }
        /// <summary>
        /// Builds expense-note rows per close from two sources: fiscalized draft return receipts
        /// and, when a food category list is configured, the food movements of the close. Both
        /// become SelfBillingExportRow records with the same fixed payment fields, and the closes
        /// are marked under "NOTASPESE" at the end.
        /// </summary>
        public async Task E095_ExportNotaSpese()
        {
            try
            {
                LogHelper.LogInfo("Exporting SelfBilling");
                DocumentServices documentServices = new DocumentServices(unitOfWork);

                var exportRows = new List<SelfBillingExportRow>();
                // Uses its own "NOTASPESE" kind, separate from "SELLOUT", so a close can already
                // be exported by one export and still pending for the other.
                var storeDayCloses = GetStoreDayClosesNotExported("NOTASPESE");
                // Looked up once; its Codice is written on every row as CustomerClosingTypeCode.
                ZalleVel.Contabilita.TipiDocumento docType = await unitOfWork.Query<ZalleVel.Contabilita.TipiDocumento>()
                    .Where(type => type.Codice == ZalleVel.Contabilita.TipiDocumento.Codes.NotaSpeseFornitore)
                    .FirstOrDefaultAsync();

                var generalSettings = GetGeneralSettings();
                var foodCategOption = new List<string>();
                // The setting is a comma list whose entries are used as given, without trimming:
                // "A,B" matches codes A and B, while "A, B" matches A and " B". An empty value
                // leaves the list empty, and the food query below is then skipped.
                if (string.IsNullOrEmpty(generalSettings["NOTE_SPESE_CATEG_CIBO"]) == false)
                {
                    foodCategOption = generalSettings["NOTE_SPESE_CATEG_CIBO"].Split(',').ToList();
                }

                foreach (var storeDayClose in storeDayCloses)
                {
                    // Loads DocumentCustomer of each receipt header up front, because both row
                    // builders read contact and tax data from it. Receipts without a header are
                    // skipped, and a null ReceiptIds does nothing.
                    storeDayClose.ReceiptIds?.Where(rcpt => rcpt.Header != null)
                        .ToList()
                        .ForEach(r => r.Header.LoadLazyProperty(nameof(r.Header.DocumentCustomer)));

                    // Keeps only receipts that are drafts, are fiscalized and have a type flagged
                    // Reso. A null collection gives an empty list.
                    var selfBillings = storeDayClose.ReceiptIds?.Where(r => r.ReceiptDraft &&
                                                                            r.ReceiptFiscalized && r.Type.Reso)
                        .ToList() ?? new List<Receipts>();

                    GuardStoreExternalCode(storeDayClose.StoreId);

                    // Shared by both row builders of this close and reset for each close. With two
                    // receipt rows the ClientIds end in _0 and _1, and the first food row
                    // continues with _2, so suffixes stay distinct within the close.
                    var counter = 0;
                    var recordsForStore = selfBillings.Select(r =>
                        {
                            // Null when the header or its typology is missing, which gives an
                            // empty TipoCliente instead of a GetCustomerType call.
                            var clientType = r.Header?.StoreClientTypologyId?.StoreClientTypologyId.ToString();
                            var financialIdentificationTaxpayer = r.Header?.DocumentCustomer?.FinancialIdentificationTaxpayer;
                            // One row per receipt, with article, quantity, price and discount
                            // taken from its Movement. The tax field joins number and code with no
                            // separator. Payment is fixed to "BONIFA" with the absolute receipt
                            // amount, so a payment of -30 is written as 30, and the second method
                            // stays null.
                            var selfBillingExportRow = new SelfBillingExportRow()
                            {
                                ClientId = $"{r.IdReceipt}_{counter}",
                                CustomerClosingTypeCode = docType.Codice,
                                Ndoc = r.ReceiptNumber.ToString(),
                                Data = r.MovementTime.Date,
                                DataOra = r.MovementTime.ToString("dd/MM/yyyy HH:mm:ss"),
                                OperatorId = r.UserEmployee == null ? "" : r.UserEmployee.UserEmploeeCode,
                                ClienteCodice = r.Header?.StoreId == null ? "" : r.Header.StoreId.Code,
                                IntestatarioCodice = r.Header?.DocumentCustomer?.ContactId == null ? "" : r.Header.DocumentCustomer.ContactId.ExternalCode ?? "",
                                CodiceFiscaleCliente = financialIdentificationTaxpayer == null ? "" : financialIdentificationTaxpayer.FinancialTaxIdentificationNumber + financialIdentificationTaxpayer.FinancialTaxIdentificationCode,
                                TipoCliente = clientType == null ? "" : GetCustomerType(clientType),
                                Tipo = r.Type == null ? "" : r.Type.Codice,
                                CodiceArticolo = r.Movement.StyleId.ProductId.Code,
                                quantità = (int)r.Movement.Quantity,
                                PrezzoIvato = r.Movement.NetRowValueVatIncluded,
                                Aliquota = r.Movement.StyleId.ProductId.VatCodeId.VatValue,
                                Sconto = r.Movement.RowDiscountValue,
                                TotaleIvato = r.Movement.NetRowValueVatIncluded,
                                IsEliminato = 0,
                                IsPagamento = 0,
                                CodiceSocio = r.Header?.FidelityCardId == null ? "" : r.Header.FidelityCardId.CardBarcode,
                                CodiceMetodoPagamento1 = "BONIFA",
                                TotaleMetodoPagamento1 = Math.Abs(r.PaymentAmount),
                                CodiceMetodoPagamento2 = null,
                                TotaleMetodoPagamento2 = null,
                                IsPagamentoSistema = 0,
                                Note = r.Remarks,
                            };
                            counter++;
                            return selfBillingExportRow;
                        })
                        .ToList();


                    // Applies the same "BC" and "GNR" filters as the sell-out export, plus
                    // Division "N" or no division, and Attribute4 in the configured list or
                    // absent. Products without Attribute4 pass whatever the list holds.
                    var foodRecordsMovements = foodCategOption.Any() ? await unitOfWork.Query<Movements>().Where(m =>
                    m.ReceiptId != null &&
                    m.ReceiptId.StoreDayCloseId.StoreDayCloseId == storeDayClose.StoreDayCloseId &&
                    m.CauseId.CauseGroupId.Code == "BC" &&
                    m.StyleId.ProductId.ProductSubfamilyId.Code != "GNR" &&
                    ((m.StyleId.ProductId.Division != null && m.StyleId.ProductId.Division.Code == "N") || m.StyleId.ProductId.Division == null) &&
                    ((m.StyleId.ProductId.Attribute4Id != null && foodCategOption.Contains(m.StyleId.ProductId.Attribute4Id.Code)) || m.StyleId.ProductId.Attribute4Id == null)).ToListAsync() : new List<Movements>();

                    // Builds the same fields as receipt rows, but for each movement, read through
                    // its receipt. Several movements of one receipt share Ndoc and differ only in
                    // the counter suffix.
                    var foodRecordsForStore = foodRecordsMovements.Select(m =>
                    {
                        var foodSelfBillingExportRow = new SelfBillingExportRow()
                        {
                            ClientId = $"{m.ReceiptId.IdReceipt}_{counter}",
                            CustomerClosingTypeCode = docType.Codice,
                            Ndoc = m.ReceiptId.ReceiptNumber.ToString(),
                            Data = m.MovementTime.Date,
                            DataOra = m.MovementTime.ToString("dd/MM/yyyy HH:mm:ss"),
                            OperatorId = m.ReceiptId.UserEmployee == null ? "" : m.ReceiptId.UserEmployee.UserEmploeeCode,
                            ClienteCodice = m.ReceiptId.Header?.StoreId == null ? "" : m.ReceiptId.Header.StoreId.Code,
                            IntestatarioCodice = m.ReceiptId.Header?.DocumentCustomer?.ContactId == null ? "" : m.ReceiptId.Header.DocumentCustomer.ContactId.ExternalCode ?? "",
                            CodiceFiscaleCliente = m.ReceiptId.Header?.DocumentCustomer?.FinancialIdentificationTaxpayer == null ? "" : m.ReceiptId.Header.DocumentCustomer.FinancialIdentificationTaxpayer.FinancialTaxIdentificationNumber + m.ReceiptId.Header.DocumentCustomer.FinancialIdentificationTaxpayer.FinancialTaxIdentificationCode,
                            TipoCliente = m.ReceiptId.Header?.StoreClientTypologyId?.StoreClientTypologyId == null ? "" : GetCustomerType(m.ReceiptId.Header.StoreClientTypologyId.StoreClientTypologyId.ToString()),
                            Tipo = m.ReceiptId.Type == null ? "" : m.ReceiptId.Type.Codice,
                            CodiceArticolo = m.StyleId.ProductId.Code,
                            quantità = (int)m.Quantity,
                            PrezzoIvato = m.NetRowValueVatIncluded,
                            Aliquota = m.StyleId.ProductId.VatCodeId.VatValue,
                            Sconto = m.RowDiscountValue,
                            TotaleIvato = m.NetRowValueVatIncluded,
                            IsEliminato = 0,
                            IsPagamento = 0,
                            CodiceSocio = m.ReceiptId.Header?.FidelityCardId == null ? "" : m.ReceiptId.Header.FidelityCardId.CardBarcode,
                            CodiceMetodoPagamento1 = "BONIFA",
                            TotaleMetodoPagamento1 = Math.Abs(m.ReceiptId.PaymentAmount),
                            CodiceMetodoPagamento2 = null,
                            TotaleMetodoPagamento2 = null,
                            IsPagamentoSistema = 0,
                            Note = m.ReceiptId.Remarks,
                        };
                        counter++;
                        return foodSelfBillingExportRow;
                    })
                    .ToList();

                    // Food rows of a close follow its receipt rows before joining the overall
                    // list.
                    recordsForStore.AddRange(foodRecordsForStore);
                    exportRows.AddRange(recordsForStore);
                }

                // Unlike the sell-out export, file writing is skipped when nothing was found, but
                // the closes are still marked below.
                if (exportRows.Any())
                {
                    var grouped = exportRows.GroupBy(row => row.Data);

                    foreach (var group in grouped)
                    {
                        var fileName = "E095_notespesa_";
                        var list = group.ToList();
#pragma warning disable CS8377 // Il tipo di espressione in cast ha il tipo di valore Null, ma è stato convertito in un tipo che non consente valore Null.
                        // The group key is the movement date, as in the sell-out export, and it
                        // sets the date part of the file name.
                        await CreateCsv(list, fileName, group.Key, _onDemandFrom.HasValue);
#pragma warning restore CS8377 // Il tipo di espressione in cast ha il tipo di valore Null, ma è stato convertito in un tipo che non consente valore Null.
                    }
                }

                // As with the sell-out export, the close is marked only outside on-demand mode,
                // after the files are written.
                if (!_onDemandFrom.HasValue)
                    foreach (var storeDayClose in storeDayCloses)
                        await documentServices.MarkDocumentAsExported("NOTASPESE", storeDayClose.StoreId.Code, storeDayClose.Notes, storeDayClose.CertifyTime.Date, storeDayClose.StoreDayCloseId.ToString());

                LogHelper.LogInfo("Done exporting E095_notespesa");
            }
            catch (Exception ex)
            {
                var errorMsg = "Error exporting E095_notespesa: " + ex;
                LogHelper.LogError(errorMsg);
                // Same handling as the sell-out export: the error is always logged, and mailed
                // only in scheduled mode.
                if (!_onDemandFrom.HasValue)
                    await this.SendAlertEmail(ApiEntity.ExportErrorEmail, errorMsg);
            }
        }

        /// <summary>
        /// Writes the same rows twice under one file name: to the main and save folders, or, with
        /// onDemand, twice into the on-demand folder. Columns come from the CsvHelper attributes of
        /// T. A null date falls back to now; only its date part is used, and the time part always
        /// comes from the clock, down to milliseconds.
        /// </summary>
        private async Task CreateCsv<T>(List<T> exportRows, string fileName, DateTime? date = null, bool onDemand = false)
        {
            var config = CsvConfiguration.FromAttributes<T>();
            DateTime dateTime = date ?? DateTime.Now;
            // No field is ever wrapped in quotes.
            config.ShouldQuote = (field) => false;
            string exportDate = dateTime.ToString("yyyyMMdd");
            string exportTime = DateTime.Now.ToString("HH_mm_ssfff");
            string exportFileName = $"{fileName}_{exportDate}_{exportTime}.csv";

            // Scrive nella cartella principale
            using (var writer = new StreamWriter(Path.Combine(!onDemand ? _exportFilePath : _onDemandExportFilePath, exportFileName), false, Encoding.ASCII))
            using (var csv = new CsvWriter(writer, config))
            {
                await csv.WriteRecordsAsync(exportRows);
            }

            // Scrive nella cartella save
            using (var writer = new StreamWriter(Path.Combine(!onDemand ? _saveExportFilePath : _onDemandExportFilePath, exportFileName), false, Encoding.ASCII))
            using (var csv = new CsvWriter(writer, config))
            {
                await csv.WriteRecordsAsync(exportRows);
            }
        }

        /// <summary>
        /// Imports every pick file in the import folder as one order per file. A file that fails is
        /// logged and left in place, and the loop goes on with the next file.
        /// </summary>
        private async Task ImportOrderStatus()
        {
            // Directory.GetFiles returns paths that already include _importFilePath, and the
            // pattern selects only ESHOP_picking*.csv.
            var filePaths = Directory.GetFiles(_importFilePath, "ESHOP_picking*.csv");

            LogHelper.LogInfo("Start importing CSV files!");

            foreach (var filePath in filePaths)
            {

                try
                {
                    LogHelper.LogInfo($"Start reading document rows file from {filePath}!");
                    // Returns one OrderDto holding every row of the file, or throws, which the
                    // catch below handles.
                    var dto = CreateOrdersFromFile(filePath);

                    if (dto == null)
                    {
                        LogHelper.LogError($"File {filePath} produced no valid order. Skipping.");
                        continue;
                    }

                    LogHelper.LogInfo($"Start save Orders!");

                    // Ottieni l'istanza del servizio
                    var orderService = new OrderService(unitOfWork);

                    // The save runs before the moves, so a failed save leaves the file in the
                    // import folder, where the pattern matches it again on the next call.
                    await orderService.CreateUpdateAsync(dto);

                    // The file goes to the order save folder and then to the import save folder;
                    // the two calls differ in target folder and in the last flag.
                    MoveProcessedFile(_saveOrdersImportFilePath, Path.Combine(_importFilePath, filePath), false);
                    MoveProcessedFile(_saveImportFilePath, Path.Combine(_importFilePath, filePath), true);
                }
                catch (Exception ex)
                {
                    // Covers read, save and move errors for this file only; later files are still
                    // processed.
                    LogHelper.LogError($"Error processing file {filePath}: {ex}");
                    continue;
                }
            }

            LogHelper.LogInfo("Finished importing all CSV files.");
        }

        /// <summary>
        /// Reads a semicolon file row by row and folds every CCAC1 or BLAC1 row into a single
        /// OrderDto held in order. It starts from a new DTO or from the stored order mapped by
        /// MapOrderDto. A file that never sets order throws, and every exception is logged and
        /// rethrown to ImportOrderStatus.
        /// </summary>
        private OrderDto CreateOrdersFromFile(string filePath)
        {
            try
            {
                OrderDto order = null;

                using var reader = new StreamReader(filePath);
                // Fields are read by position 0 to 8 with no header row and with whitespace
                // trimmed. A row with fewer fields makes GetField throw, which ends the whole
                // file.
                using var csv = new CsvReader(
                    reader,
                    new CsvConfiguration(CultureInfo.InvariantCulture)
                    {
                        Delimiter = ";",
                        HasHeaderRecord = false,
                        TrimOptions = TrimOptions.Trim
                    });

                while (csv.Read())
                {
                    var recordType = csv.GetField(0);
                    var externalCode = csv.GetField(1);

                    var dateStr = csv.GetField(2);
                    // Accepts only yyyyMMdd; any other text falls back to the current time.
                    DateTime date = DateTime.TryParseExact(dateStr, "yyyyMMdd",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate)
                        ? parsedDate
                        : DateTime.Now;

                    var contactExternalCode = csv.GetField(3);
                    var storeCode = csv.GetField(4);
                    var productCode = csv.GetField(5);

                    // Quantity and price are parsed with the invariant culture (dot decimals),
                    // as used by the reader. An unparsable value counts as 0, which adds nothing
                    // to totals.
                    decimal quantity = decimal.TryParse(csv.GetField(6), NumberStyles.Number, CultureInfo.InvariantCulture, out var qty) ? qty : 0;
                    decimal price = decimal.TryParse(csv.GetField(7), NumberStyles.Number, CultureInfo.InvariantCulture, out var prc) ? prc : 0;

                    var notes = csv.GetField(8);

                    // Generate OrderNumber
                    var OrderNumber = GetNextOrderNumberAsync();

                    // An unknown contact code gives a null contactId, and the order lookup below
                    // then matches on that null.
                    var contactId = unitOfWork.Query<Contacts>()
                        .FirstOrDefault(c => c.ExternalCode == contactExternalCode)?.ContactId;

                    // Matches a stored order by external code, creating store code and creating
                    // contact.
                    var dbOrder = unitOfWork.Query<Orders>().FirstOrDefault(o =>
                        o.ExternalCode == externalCode &&
                        o.CreateStoreId.Code == storeCode &&
                        o.CreateContactId.ContactId == contactId
                        );

                    // The continue statements inside this switch skip to the next row of the while
                    // loop.
                    switch (recordType)
                    {
                        case "CCAC1":
                            // Create new order if not already created

                            if (order == null && dbOrder == null)
                            {
                                var paymentDto = new PaymentDTO();
                                order = new OrderDto
                                {
                                    OrderId = Guid.NewGuid(),
                                    CreateTime = date,
                                    CreateStoreCode = storeCode,
                                    InvoiceContactId = contactId,
                                    OrderNumber = OrderNumber,
                                    SaleState = (short)OrderSaleState.Validated,
                                    NetValueVatIncluded = default(decimal),
                                    Name = "ClickAndCollect",
                                    FulfillmentsDto = null,
                                    ExternalId = externalCode,
                                    Notes = notes,
                                    ActionType = "VLD"
                                };
                                order.OrderPaymentsDto.Add(paymentDto);
                                order.OrderActionsDTO.Add(new OrderActionDTO
                                {
                                    ActionType = "VLD",
                                    CreateTime = DateTime.Now,
                                });
                            }

                            // Once order is set, every later row of the file updates that same
                            // DTO, whatever its own external code.
                            var currentOrder = order ?? MapOrderDto(dbOrder);

                            // Lines are merged by product code. A new product gets the row number
                            // count + 1, so the third distinct product gets 3.
                            var existingOrderDetail = currentOrder.OrderDetailsDto.FirstOrDefault(d => d.ProductCode == productCode);
                            if (existingOrderDetail == null)
                            {
                                existingOrderDetail = new OrderDetailDTO
                                {
                                    ProductCode = productCode,
                                    Quantity = 0,
                                    NetRowValueVatIncluded = 0,
                                    ApprovedQuantity = 0,
                                    RowNumber = (short)(currentOrder.OrderDetailsDto.Count + 1),
                                };
                                currentOrder.OrderDetailsDto.Add(existingOrderDetail);
                            }

                            // For example, quantity 2 at price 10.50 adds 2 to the line quantity,
                            // 21.00 to the line value, 21.00 to the order total and 21.00 to every
                            // payment amount.
                            existingOrderDetail.Quantity += quantity;
                            existingOrderDetail.NetRowValueVatIncluded += price * quantity;

                            currentOrder.NetValueVatIncluded += (price * quantity);

                            foreach (var payment in currentOrder.OrderPaymentsDto)
                            {
                                payment.Amount += price * quantity;
                            }

                            order = currentOrder;




                            break;

                        // Records approved quantities and moves the order to SentFromHeadQuarter
                        // with an SPE action. It needs an order from an earlier row or from the
                        // database.
                        case "BLAC1":
                            if (order == null && dbOrder == null)
                            {
                                LogHelper.LogError($"The order {externalCode} for BLAC1 was not found: {storeCode} and {contactId}");
                                // Without an order the row is logged and skipped, and reading goes
                                // on with the next row.
                                continue;
                            }

                            var BlockedChangeCurrentOrder = order ?? MapOrderDto(dbOrder);

                            var existingBlockedChangeOrderDetail = BlockedChangeCurrentOrder.OrderDetailsDto.FirstOrDefault(d => d.ProductCode == productCode);

                            if (existingBlockedChangeOrderDetail == null)
                            {
                                // A product not yet on the order gets a line with ordered quantity
                                // 0 and value price * quantity. An existing line keeps its value
                                // and only its approved quantity grows.
                                existingBlockedChangeOrderDetail = new OrderDetailDTO
                                {
                                    ProductCode = productCode,
                                    Quantity = 0,
                                    NetRowValueVatIncluded = price * quantity,
                                    ApprovedQuantity = 0,
                                    RowNumber = ((short)(BlockedChangeCurrentOrder.OrderDetailsDto.Count + 1)),
                                };
                                BlockedChangeCurrentOrder.OrderDetailsDto.Add(existingBlockedChangeOrderDetail);
                            }
                            // For example, a line already approved for 1 that meets a row with
                            // quantity 2 ends at 3.
                            existingBlockedChangeOrderDetail.ApprovedQuantity += quantity;

                            var orderAction = new OrderActionDTO
                            {
                                ActionType = "SPE",
                                CreateTime = DateTime.Now
                            };

                            BlockedChangeCurrentOrder.OrderActionsDTO.Add(orderAction);

                            BlockedChangeCurrentOrder.SaleState = (short)OrderSaleState.SentFromHeadQuarter;
                            BlockedChangeCurrentOrder.ActionType = "SPE";
                            order = BlockedChangeCurrentOrder;



                            break;

                        default:
                            // Unknown record types are logged and the row is skipped without
                            // touching the order.
                            LogHelper.LogError($"Unknown record type: {recordType} in file {filePath}");
                            continue;
                    }
                }

                // Reached when every row was skipped or the file was empty. The exception is
                // caught below, logged and rethrown to the caller.
                if (order == null)
                {
                    throw new Exception($"File {filePath} doesn't contain a valid CCAC1 or BLAC1");
                }

                return order;
            }
            catch (Exception e)
            {
                LogHelper.LogError(e);
                throw e;
            }
        }

        /// <summary>
        /// Builds an OrderDto from a stored order so file rows can add to it. Each detail needs a
        /// row value, an approved quantity and a row number, since .Value throws on a null. One
        /// payment is created with the stored total, so CCAC1 increments land on top of it. Stored
        /// actions and ActionType are not copied, so only actions added from the file are carried.
        /// </summary>
        private OrderDto MapOrderDto(Orders dbOrder)
        {
            var order = new OrderDto
            {
                OrderId = dbOrder.OrderId,
                CreateTime = dbOrder.CreateTime,
                CreateStoreCode = dbOrder.CreateStoreId.Code,
                InvoiceContactId = dbOrder.CreateContactId.ContactId,
                OrderNumber = dbOrder.OrderNumber,
                SaleState = (int)dbOrder.SaleState,
                NetValueVatIncluded = dbOrder.NetValueVatIncluded,
                Name = dbOrder.Name,
                Notes = dbOrder.Notes,
                FulfillmentsDto = null,
                ExternalId = dbOrder.ExternalCode
            };

            foreach (var detail in dbOrder.OrderDetailsCollection)
            {
                order.OrderDetailsDto.Add(new OrderDetailDTO
                {
                    ProductCode = detail.ProductCode,
                    Quantity = detail.OrderedQuantity,
                    NetRowValueVatIncluded = detail.NetRowValueVatIncluded.Value,
                    ApprovedQuantity = detail.ApprovedQuantity.Value,
                    RowNumber = detail.OrderDetailRowNumber.Value
                });
            }

            order.OrderPaymentsDto.Add(new PaymentDTO
            {
                Amount = dbOrder.NetValueVatIncluded.Value
            });
            return order;
        }

        /// <summary>
        /// Takes the next progressive of table "Orders" for the current year with store and cash
        /// register 0, then flips its sign: a progressive of 42 gives order number -42.
        /// </summary>
        private int GetNextOrderNumberAsync()
        {
            // Crea un'istanza del servizio usando la connessione e configurazione esistente
            var orderService = new OrderService(unitOfWork);

            // Chiama il metodo GetNextProgressiveAndIncrement per aumentare e restituire il valore
            var result = orderService.GetNextProgressiveAndIncrement(
                tableName: "Orders",
                year: DateTime.Now.Year,
                storeId: 0,
                cashRegister: 0 // Può essere null se non usato
            );

            return result * -1;
        }


        /// <summary>
        /// Exports one CSV row per detail of each unexported action of confirmed orders, to the
        /// main and save folders. It then marks those actions exported in one commit. Errors are
        /// logged and always mailed, with no on-demand check.
        /// </summary>
        public async Task ExportOrderStatus()
        {
            try
            {
                LogHelper.LogInfo("Exporting Order Statuses");
                CheckDirExists(_exportFilePath);
                CheckDirExists(_saveExportFilePath);

                var exportRows = new List<OrderStatusExportRow>();
                var exportedActions = new List<OrderActions>();

                // Selects orders created by this connector's store code, whose store has
                // ExportGidis set, that are confirmed and not exported. This method never sets
                // Order.Exported, so the same orders are selected again on later runs, and only
                // their unexported actions yield rows.
                var ordersNotExported = unitOfWork.Query<Orders>().Where(o => !o.Exported && o.CreateStoreId.Code == _storeCode && o.CreateStoreId.ExportGidis && o.ConfirmationTime.HasValue).ToList();

                foreach (var order in ordersNotExported)
                {
                    try
                    {
                        // Keyed by row number. Duplicate row numbers make ToDictionary throw,
                        // which the per-order catch handles.
                        var orderDetails = order.OrderDetailsCollection.ToDictionary(d => d.OrderDetailRowNumber, d => d);
                        var orderActions = unitOfWork.Query<OrderActions>().Where(a => a.OrderId.OrderId == order.OrderId && !a.Exported).ToList();
                        foreach (var orderAction in orderActions)
                        {
                            // Quantities come from the order's current detail rather than from the
                            // action, so every action row shows the latest ordered and approved
                            // quantities. The status column reflects the order's current state,
                            // while the action columns reflect the action itself.
                            exportRows.AddRange(orderAction.OrderActionDetailsCollection.Select(detail => new OrderStatusExportRow()
                            {
                                RowNumber = detail.OrderDetailId.OrderDetailRowNumber.ToString(),
                                OrderId = order.ExternalCode,
                                OrderDate = order.CreateTime.ToString("dd/MM/yyyy HH:mm:ss"),
                                OrderStatus = GetOrderSaleStateDescription(order.SaleState),
                                Qty = orderDetails[detail.OrderDetailId.OrderDetailRowNumber].OrderedQuantity.ToString(),
                                ConsegnaOrdinata = orderDetails[detail.OrderDetailId.OrderDetailRowNumber].OrderedQuantity.ToString(),
                                ConsegnaPrevista = orderDetails[detail.OrderDetailId.OrderDetailRowNumber].ApprovedQuantity.ToString(),
                                EXT_ORD_ID = order.OrderNumber.ToString(),
                                EXT_ORD_STATUS = GetOrderActionTypeDescription(orderAction.ActionType),
                                EXT_ORD_STATUS_DATE = orderAction.CreateTime?.ToString("dd/MM/yyyy HH:mm:ss"),
                            }));
                        }
                        // Added only after all rows of the order were built, so a failing order
                        // contributes no actions to the marking.
                        exportedActions.AddRange(orderActions);
                    }
                    catch (Exception ex)
                    {
                        // The order is skipped and its actions stay unexported for the next run. A
                        // sale state or action type that the mappers below do not list also ends
                        // up here.
                        LogHelper.LogError($"Error loading order {order.ExternalCode}", ex);
                    }
                }

                // Returns before any file is written or any change is committed.
                if (!exportRows.Any())
                {
                    LogHelper.LogInfo($"No orders to export.");
                    return;
                }

                var fileName = "Export_STATO_ORDINE_";
                // FileWritingContext gets the current time, the target folder and the name prefix;
                // the main copy is written first, then the save copy.
                using (var fileWritingContext = new FileWritingContext(DateTime.Now, _exportFilePath, fileName))
                {
                    var writer = fileWritingContext.GetWriter();
                    var config = CsvConfiguration.FromAttributes<OrderStatusExportRow>();
                    config.ShouldQuote = (field) => false;
                    using (var csv = new CsvWriter(writer, config))
                    {
                        csv.WriteRecords(exportRows);
                    }
                }

                using (var fileWritingContext = new FileWritingContext(DateTime.Now, _saveExportFilePath, fileName))
                {
                    var writer = fileWritingContext.GetWriter();
                    var config = CsvConfiguration.FromAttributes<OrderStatusExportRow>();
                    config.ShouldQuote = (field) => false;
                    using (var csv = new CsvWriter(writer, config))
                    {
                        csv.WriteRecords(exportRows);
                    }
                }

                // Runs only after both files are written. A failure before this line leaves every
                // action unexported, so its rows are written again on the next run.
                exportedActions.ForEach(a => a.Exported = true);
                unitOfWork.CommitChanges();

                LogHelper.LogInfo("Done exporting Order Statuses");
            }
            catch (Exception ex)
            {
                var errorMsg = "Error exporting Order Statuses: " + ex;
                LogHelper.LogError(errorMsg);
                await this.SendAlertEmail(ApiEntity.ExportErrorEmail, errorMsg);
            }
        }

        /// <summary>
        /// This switch has no default arm, so any state not listed throws a
        /// SwitchExpressionException.
        /// </summary>
        internal static string GetOrderSaleStateDescription(OrderSaleState saleState) => saleState switch
        {
            OrderSaleState.Validated => "VALIDATED",
            OrderSaleState.SentFromHeadQuarter => "SENT FROM HEADQUARTERS",
            OrderSaleState.AvailableInStore => "AVAILABLE IN STORE",
            OrderSaleState.AcceptedByCustomer => "ACCEPTED BY CUSTOMER",
            OrderSaleState.Cancelled => "CANCELLED",
        };

        /// <summary>
        /// The codes include VLD and SPE, which the import sets, plus RDY, CLS and CAN. Any other
        /// code, including null, throws a SwitchExpressionException.
        /// </summary>
        internal static string GetOrderActionTypeDescription(string type) => type switch
        {
            "VLD" => "VALIDATED",
            "SPE" => "SENT FROM HEADQUARTERS",
            "RDY" => "AVAILABLE IN STORE",
            "CLS" => "ACCEPTED BY CUSTOMER",
            "CAN" => "CANCELLED",
        };
    }
}
