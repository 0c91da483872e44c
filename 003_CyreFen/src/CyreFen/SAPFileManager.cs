/*
 * Imports product master data and delivery documents from fixed-width text files into the
 * database, and writes sales, stock movements and accounting registrations out as fixed-width text
 * files in per-kind export folders. Run picks one path from an operation name. Imports parse each
 * file into DTO lists, link them in memory, filter them, save them item by item through the
 * service classes, and finally move the input files into a DONE subfolder. Exports query stores
 * and documents through the shared XPO UnitOfWork, leave out anything already recorded in
 * ExportData, build header and row objects, serialize them into padded lines, write one file per
 * document and then mark that document as exported. The import readers share the fileLineNumber
 * field for their error messages, and the MOV exports of a run share the progressiveNumber field
 * for their file names.
 */
namespace CyreFen
{
    using Connectors;
    using DevExpress.Data.Filtering;
    using DevExpress.Xpo;
    using DevExpress.Xpo.DB;
    using CyreFen.ConnectorsServices;
    using ZalleVel.MELRATRA;
    using ZalleVel.MELRATRA.SQL;
    using SydaBex.Interfaces;
    using SydaBex.Models;
    using SydaBex.Services;
    using ProductService = SydaBex.Services.ProductService;
    using Microsoft.Extensions.Configuration;
    using Microsoft.VisualBasic.FileIO;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// Connector derived from IposConnector, whose unitOfWork it uses for every query and save. The
    /// constructor reads the folders and client parameters once, and Run then drives one operation
    /// per call.
    /// </summary>
    class SAPFileManager : IposConnector
    {
        /// <summary>
        /// 1-based number of the line the current product-import reader is on. Each reader sets it
        /// to 0 before its loop and increments it before each read, so an error log names the line
        /// that failed. Because it is shared, the readers must run one after another, as Run calls
        /// them.
        /// </summary>
        private int fileLineNumber;
        // Counts the MOV files of a run across stores and kinds of document, so that no two share a name.
        private int progressiveNumber;
        /// <summary>
        /// Folder of the six product import files, which is also emptied into DONE after a
        /// successful product import.
        /// </summary>
        private string SapImportDir;
        /// <summary>
        /// Folder of the three delivery document files, which is emptied into DONE after a
        /// successful delivery import.
        /// </summary>
        private string TadImportDir;
        /// <summary>
        /// Output folders, one per kind of export file. Each is created on demand by
        /// CheckDirExists: VEN in ExportSalesToSAP, MOV in ExportMovementsToSAP, COR and INC in
        /// their registration export methods.
        /// </summary>
        private string SapExportDir_VEN;
        private string SapExportDir_MOV;
        private string SapExportDir_COR;
        private string SapExportDir_INC;
        /// <summary>
        /// Written unpadded at the start of every VEN row and inside the control line of MOV, COR
        /// and INC files, so its length sets where every later column starts.
        /// </summary>
        private string SAPClientCode;
        /// <summary>
        /// Inserted twice into each control line, so its length moves every character that follows
        /// it on that line.
        /// </summary>
        private string SAPTestParameter;

        /// <summary>
        /// All values come from the ConnectionStrings section of Program.Config. A missing key
        /// yields null, which only shows up later, when Path.Combine, Directory or a padding call
        /// receives it.
        /// </summary>
        public SAPFileManager(UnitOfWork unitOfWork, string partner) : base(unitOfWork, partner)
        {
            TadImportDir = Program.Config.GetConnectionString("dalmerioTADImportDir");
            SapImportDir = Program.Config.GetConnectionString("dalmerioSAPImportDir");
            SapExportDir_VEN = Program.Config.GetConnectionString("dalmerioSAPExportDirVEN");
            SapExportDir_MOV = Program.Config.GetConnectionString("dalmerioSAPExportDirMOV");
            SapExportDir_COR = Program.Config.GetConnectionString("dalmerioSAPExportDirCOR");
            SapExportDir_INC = Program.Config.GetConnectionString("dalmerioSAPExportDirINC");
            SAPClientCode = Program.Config.GetConnectionString("dalmerioSAPClientCode");
            SAPTestParameter = Program.Config.GetConnectionString("dalmerioSAPTestParameter");
        }

        /// <summary>
        /// Declared with new, so it hides the base member: a call made through an IposConnector
        /// reference runs the base ReadDefaults, not this one.
        /// </summary>
        public new void ReadDefaults()
        {
            var priceListDefault = unitOfWork.FindObject<PriceLists>(CriteriaOperator.Parse("PriceListId=1"));
        }

        /// <summary>
        /// Dispatches on the operation name and catches every exception, logging it. A failure in
        /// any step therefore stops the rest of that operation but never reaches the caller, so the
        /// caller cannot tell success from failure. In the import paths the steps run strictly in
        /// order, because later steps search the lists that earlier steps built.
        /// </summary>
        public async Task Run(string operationType)
        {
            try
            {
                switch (operationType)
                {
                    case "IMPORT-PRODUCTS":
                        // Only the prices file may be absent, since CreatePricesFromFile checks
                        // for it. For any other missing file the TextFieldParser constructor
                        // throws FileNotFoundException, and the import ends before anything is
                        // saved, because every save comes after all the reads.
                        string prpcoFilePath = Path.Combine(SapImportDir, "S2_PRPCD.txt");
                        string prodoFilePath = Path.Combine(SapImportDir, "S2_PRODO.txt");
                        string probaFilePath = Path.Combine(SapImportDir, "S2_PROBA.txt");
                        string provaFilePath = Path.Combine(SapImportDir, "S2_PROVA.txt");
                        string propaFilePath = Path.Combine(SapImportDir, "S2_PROPA.txt");
                        string properFilePath = Path.Combine(SapImportDir, "S2_PROPR.txt");

                        LogHelper.LogInfo("Start reading attributes file!");
                        // Attributes are read first. Within their file, producer lines are
                        // attached to producers read earlier in that same file.
                        var apiProductAttributes = CreateProductAttributesFromFile(prpcoFilePath);
                        LogHelper.LogInfo("Start reading colors file!");
                        var apiColors = CreateColorsFromFile(provaFilePath);
                        LogHelper.LogInfo("Start reading products file!");
                        // The products list must exist before the next two readers run, since both
                        // look up products in it by code.
                        var apiProducts = CreateProductsFromFile(prodoFilePath);
                        LogHelper.LogInfo("Start setting attributes from file!");
                        // Lines whose product code is not in the products list are skipped here
                        // without a message, whereas the barcode reader throws on such a line.
                        SetProductAttributesFromFile(propaFilePath, apiProducts);
                        LogHelper.LogInfo("Start reading styles and barcodes file!");
                        CreateStylesAndBarcodesFromFile(probaFilePath, apiProducts);
                        LogHelper.LogInfo("Start reading prices file!");
                        var apiProductPrices = CreatePricesFromFile(properFilePath);

                        // Runs after both lists are complete. It sets the flag on each product
                        // DTO, so the flag is saved together with the product.
                        SetIsPriceChangedRequiredAttribute(apiProducts, apiProductPrices);

                        LogHelper.LogInfo("Start saving attributes!");
                        // Attributes and colours are saved before the products that carry their
                        // codes.
                        await SaveProductAttributesTodb(apiProductAttributes);

                        LogHelper.LogInfo("Start saving colors!");
                        var colorService = new ColorService(unitOfWork);
                        foreach (var apiColor in apiColors)
                        {
                            await colorService.CreateUpdateAsync(apiColor);
                        }

                        LogHelper.LogInfo("Start removing products without barcodes!");
                        // Products are dropped only from the products list. apiProductPrices is
                        // not filtered, so prices for dropped products are still saved below.
                        RemoveProductsWithoutBarcode(apiProducts);

                        LogHelper.LogInfo("Start saving products!");
                        var productService = new ProductService(unitOfWork, true, false);
                        foreach (var apiProduct in apiProducts)
                        {
                            await productService.CreateUpdateAsync(apiProduct);
                        }

                        LogHelper.LogInfo("Start saving prices!");
                        var priceService = new PriceListService(unitOfWork);
                        foreach (var apiPrice in apiProductPrices)
                        {
                            await priceService.CreateUpdateAsyncOldConnectors(apiPrice.ProductCode, apiPrice);
                        }

                        LogHelper.LogInfo("Start moving files to Done!");
                        // Moves every file in the folder, including files not read above. This
                        // runs only after all saves have returned. After an earlier exception the
                        // files stay in place and are read again on the next run.
                        MoveFilesToDoneDir(SapImportDir);

                        break;
                    case "IMPORT-DELIVERYDOCUMENTS":
                        // The three files are matched to one another by document number,
                        // destination store and source store.
                        string headersFilePath = Path.Combine(TadImportDir, "S2_MVTES.txt");
                        string rowsFilePath = Path.Combine(TadImportDir, "S2_MVRIG.txt");
                        string costsFilePath = Path.Combine(TadImportDir, "S2_MVRGQ.txt");

                        LogHelper.LogInfo("Start document headers file!");
                        // Headers come first, because the two row readers only attach rows to
                        // headers built here. A row whose header is missing is logged and dropped.
                        var deliveryDocuments = CreateDeliveryDocumentsHeadersFromMVTESFile(headersFilePath);
                        LogHelper.LogInfo("Start document rows file!");
                        // MVRGQ creates the detail rows. MVRIG then fills in product and colour on
                        // the rows with the same row number, so these two calls cannot be swapped.
                        CreateDeliveryDocumentDetailsFromMVRGQFile(costsFilePath, deliveryDocuments);
                        AddProductInfoFromMVRIGFile(rowsFilePath, deliveryDocuments);

                        // Grouping keys on product, colour and size, so it must follow both row
                        // readers.
                        GroupDetailsByStyle(deliveryDocuments);

                        // Only documents that pass the store and cause checks are saved. Skipped
                        // documents are logged, and their input files are still moved to DONE
                        // below.
                        var validDeliveryDocuments = GetValidDeliveryDocuments(deliveryDocuments);

                        LogHelper.LogInfo("Start Delivery Documents!");
                        var deliveryDocumentsService = new DeliveryDocumentService(unitOfWork);
                        foreach (var deliveryDocument in validDeliveryDocuments)
                        {
                            await deliveryDocumentsService.CreateUpdateAsync(deliveryDocument);
                        }

                        LogHelper.LogInfo("Start moving files to Done!");
                        MoveFilesToDoneDir(TadImportDir);
                        break;
                    case "EXPORT-VEN":
                        LogHelper.LogInfo("Start exporting VEN files!");
                        // The VEN and COR/INC exports handle their own folder creation, file
                        // writing and marking. EXPORT-ALL runs VEN and then COR/INC and does not
                        // include the MOV export.
                        ExportSalesToSAP();
                        break;
                    case "EXPORT-MOV":
                        LogHelper.LogInfo("Start exporting MOV files!");
                        ExportMovementsToSAP();
                        break;

                    case "EXPORT-COR":
                        LogHelper.LogInfo("Start exporting COR/INC files!");
                        ExportAccountantRegistrationToSAP();
                        break;
                    case "EXPORT-ALL":
                        LogHelper.LogInfo("Start exporting VEN files!");
                        ExportSalesToSAP();
                        LogHelper.LogInfo("Start exporting COR/INC files!");
                        ExportAccountantRegistrationToSAP();
                        break;
                    default:
                        // Thrown inside the try, so an unknown name is only logged by the catch
                        // below and is not passed to the caller.
                        throw new Exception("Operation Type not defined: '" + operationType + "'. Make sure the second argument is a valid operation name.");
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// Keeps the documents whose destination store is open and which have a cause. A store
        /// counts as open when CloseDate is null or later than today, so a store closing today
        /// already counts as closed. Every skipped document is logged with its number, date and
        /// store codes.
        /// </summary>
        private List<DeliveryDocumentDto> GetValidDeliveryDocuments(List<DeliveryDocumentDto> deliveryDocuments)
        {
            // The query is not materialized, so the Any call below runs it against the database
            // once for each document.
            var stores = unitOfWork.Query<Stores>().Where(s => s.CloseDate == null || s.CloseDate > DateTime.Now.Date);
            var res = new List<DeliveryDocumentDto>();
            foreach (var deliveryDocument in deliveryDocuments)
            {
                var entryInfo = $"Doc. {deliveryDocument.DocumentNumber} {deliveryDocument.CreateTime.Date.ToString("dd/MM/yyyy")} "
                    + $"Src. {deliveryDocument.SourceStoreCode} Dest. {deliveryDocument.DestinationStoreCode}";
                if (!stores.Any(s => s.Code == deliveryDocument.DestinationStoreCode))
                {
                    LogHelper.LogInfo($"Skipping document for CLOSED STORE {deliveryDocument.DestinationStoreCode}: {entryInfo}!");
                    continue;
                }
                // CauseExternalId is set only when the header's cause field is non-blank, as done
                // in CreateDeliveryDocumentsHeadersFromMVTESFile.
                if (String.IsNullOrEmpty(deliveryDocument.CauseExternalId))
                {
                    LogHelper.LogInfo($"Skipping document with NO CAUSE: {entryInfo}!");
                    continue;
                }
                res.Add(deliveryDocument);
            }
            return res;
        }
        /// <summary>
        /// Collapses the detail rows that share product, colour and size into one row. Quantities
        /// are summed, and each other value takes the group's minimum, compared as text for barcode
        /// and lot. RowNumber is the smallest row number among all rows of the document with the
        /// same product code, whatever their colour and size. Example: rows 1 (P1, red, M, qty 2),
        /// 2 (P1, blue, M, qty 1) and 3 (P1, red, M, qty 1) become (P1, red, M, qty 3, row 1) and
        /// (P1, blue, M, qty 1, row 1).
        /// </summary>
        private void GroupDetailsByStyle(List<DeliveryDocumentDto> deliveryDocuments)
        {
            foreach (var dd in deliveryDocuments)
            {
                var groupedDetails = dd.DeliveryDocumentDetails.GroupBy(d => new { d.ProductCode, d.ColorCode, d.SizeCode })
                    .Select(g => new DeliveryDocumentDetailDto
                    {
                        ProductCode = g.Key.ProductCode,
                        ColorCode = g.Key.ColorCode,
                        SizeCode = g.Key.SizeCode,
                        RowNumber = dd.DeliveryDocumentDetails.Where(x => x.ProductCode == g.Key.ProductCode).Min(x => x.RowNumber),
                        Quantity = g.Sum(ddd => ddd.Quantity),
                        Barcode = g.Min(ddd => ddd.Barcode),
                        GrossUnitValueVatExcluded = g.Min(ddd => ddd.GrossUnitValueVatExcluded),
                        NetUnitValueVatExcluded = g.Min(ddd => ddd.NetUnitValueVatExcluded),
                        LotCode = g.Min(ddd => ddd.LotCode),
                        ShipmentDate = g.Min(ddd => ddd.ShipmentDate)
                    }).ToList();

                // Replaces the list outright, so the original row order and the ungrouped rows are
                // no longer available after this call.
                dd.DeliveryDocumentDetails = groupedDetails;
            }
        }

        /// <summary>
        /// A product with no price in the list gets IsPriceChangeRequired true, and one with at
        /// least one price gets false. Matching is on the exact code text, and both readers take
        /// the code from the same trimmed field. The price list is scanned once per product.
        /// </summary>
        private void SetIsPriceChangedRequiredAttribute(List<CreateUpdateProductDto> apiProducts, List<CreateOrUpdatePriceDto> apiProductPrices)
        {
            foreach (var apiProduct in apiProducts)
            {
                if (apiProductPrices.Where(x => x.ProductCode == apiProduct.Code).FirstOrDefault() == null)
                {
                    apiProduct.IsPriceChangeRequired = true;
                }
                else
                {
                    apiProduct.IsPriceChangeRequired = false;
                }
            }
        }

        /// <summary>
        /// Moves each file that sits directly in the folder (not in subfolders) into its DONE
        /// subfolder, prefixing the name with the current time, for example
        /// yyyyMMdd_HHmmss_S2_PRODO.txt. The time is read again for each file, so one batch can get
        /// two prefixes if the second changes. Creating DONE also creates the import folder if it
        /// is missing. Errors are logged and not rethrown, so the caller carries on even if some
        /// files stay behind.
        /// </summary>
        private static void MoveFilesToDoneDir(string importFilePathSAP)
        {
            try
            {
                string doneFolder = Path.Combine(importFilePathSAP, "DONE");
                if (!Directory.Exists(doneFolder))
                {
                    Directory.CreateDirectory(doneFolder);
                }

                if (Directory.Exists(importFilePathSAP))
                {
                    string[] existingFiles = Directory.GetFiles(importFilePathSAP);
                    foreach (string file in existingFiles)
                    {
                        string fileName = Path.GetFileName(file);
                        string sourcePath = Path.Combine(importFilePathSAP, fileName);
                        string destPath = Path.Combine(doneFolder, DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + fileName);

                        File.Move(sourcePath, destPath);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// Creates the folder when it is missing. A failure is only logged, so the first file write
        /// into the folder raises its own error afterwards.
        /// </summary>
        private void CheckDirExists(string dir)
        {
            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        /// <summary>
        /// All stores except StoreId 1, closed ones included. Both VEN and MOV exports loop over
        /// this list.
        /// </summary>
        private List<Stores> GetStores()
        {
            return unitOfWork.Query<Stores>().Where(x => x.StoreId != 1).ToList();
        }

        /// <summary>
        /// Writes one VEN file for each day close of cash register 1 not yet exported as VEN. The
        /// file holds every receipt movement of the store after the previous close of the same
        /// register, up to this close. The local progressiveNumber hides the field, so VEN
        /// numbering restarts at 1 on each call and is kept apart from MOV numbering. Nothing
        /// catches exceptions here, so a failed write ends the export for the remaining stores and
        /// goes up to Run's catch.
        /// </summary>
        private void ExportSalesToSAP()
        {
            CheckDirExists(SapExportDir_VEN);
            var documentService = new DocumentServices(unitOfWork);
            var stores = GetStores();
            var progressiveNumber = 0;

            foreach (var store in stores)
            {
                var storeDayClosesToExport = GetStoreDayClosesNotExported(store.StoreId, "VEN");

                if (storeDayClosesToExport.Count == 0)
                {
                    // Stores with nothing pending are only logged at debug level.
                    LogHelper.LogDebug("No store day closes to export for storeCode " + store.Code + "...");
                    continue;
                }

                foreach (var storeDayClose in storeDayClosesToExport)
                {
                    // The number advances before the empty check below, so a skipped close leaves
                    // a gap in the file numbers.
                    progressiveNumber++;
                    var previousStoreDayCloseDate = GetPreviousStoreDayCloseDate(storeDayClose);
                    var salesForStoreDayClose = GetSalesForStoreDayClose(storeDayClose, previousStoreDayCloseDate);

                    // A close with no sales is not marked as exported, so it is picked up again,
                    // and its sales queried again, on every later run.
                    if (salesForStoreDayClose.Count == 0)
                        continue;

                    string fileContent = GetVENFileContent(salesForStoreDayClose);
                    SaveVENFileToDisc(fileContent, progressiveNumber, store.Code);
                    // Marked only after the file has been written. The close id, as text, becomes
                    // the ExportData key that GetStoreDayClosesNotExported looks for.
                    documentService.MarkDocumentAsExported(
                        documentType: "VEN",
                        storeId: store.StoreId,
                        documentNumber: storeDayClose.Notes,
                        documentDate: storeDayClose.Day,
                        documentId: storeDayClose.StoreDayCloseId.ToString());
                }
            }
        }

        /// <summary>
        /// Builds one line per movement by padding each field to its width and joining the fields;
        /// the trailing comments give the widths. Values are padded but never cut, so a value
        /// longer than its width pushes every later column to the right.
        /// </summary>
        private string GetVENFileContent(List<Movements> movements)
        {
            var m = new StringBuilder();
            foreach (var mov in movements)
            {
                // Both codes come from the first discount of the movement, and both are null when
                // it has no discounts. Null is written as blank below.
                var discountCauseCode = GetDiscountCauseCode(mov);
                var promotionCode = GetPromotionCode(mov);

                var mandt = SAPClientCode; //Client
                // The store's external code fills the first 10 characters after the client code.
                var vkorg = mov.StoreId.ExternalCode; //10 Sales organization
                var vtweg = "2"; //Distribution Channel
                var matnr = mov.StyleId.ProductId.Code; //18 Material ID (product code)
                var szeCode = mov.StyleId.ColorId.Code + "/" + mov.StyleId.SizeId.Code; //8 Size
                var barcode = "1"; //Mandatory by SAP
                // Ten digits: cash register padded to 2, receipt number to 5, row index to 3. For
                // example register 1, receipt 123, row 4 gives 0100123004. A receipt number above
                // 99999 makes the value longer and shifts every later column.
                var belnr = mov.CashRegister.ToString().PadLeft(2, '0') + mov.ReceiptId.ReceiptNumber.ToString().PadLeft(5, '0') + mov.ReceiptRowIndex.ToString().PadLeft(3, '0');
                var budat = mov.ReceiptId.Day.ToString("ddMMyyyy"); //8 Document date
                // A negative quantity selects 983, and zero or any positive quantity selects 982.
                var voucherCode = mov.Quantity < 0 ? "983" : "982"; //6 Voucher code
                var bldat = ""; //3
                var vkgrp = ""; //1
                // Convert.ToInt32 on a decimal rounds half to even (2.5 becomes 2), and N0 in
                // English culture adds thousands separators, so -1234 is written as -1,234.
                var qtdmov = Convert.ToInt32(mov.Quantity).ToString("N0", new CultureInfo("EN")).ToString(); //13
                // Row value plus discount, where the discount takes the sign of the quantity so
                // that both move the same way. Net 80.00, discount 20.00, quantity 1 gives 100.00.
                // Net -80.00, discount 20.00, quantity -1 gives -100.00. F2 in English culture
                // always gives two decimals and a dot.
                var vlliqu = (mov.NetRowValueVatIncluded + (mov.Quantity < 0 ? -1 : 1) * mov.RowDiscountValue).ToString("F2", new CultureInfo("EN")); //13 Item value
                // The discount alone, with the same sign rule: discount 20.00 on quantity -1 gives
                // -20.00.
                var vldesc = ((mov.Quantity < 0 ? -1 : 1) * mov.RowDiscountValue).ToString("F2", new CultureInfo("EN")); //13 Item discount
                var cdcaus = discountCauseCode == null ? "" : discountCauseCode; //6 Cause code (promozionale)
                var vrkme = mov.StyleId.ProductId.UnitOfMeasureId.Code; //3 UMS
                var waers = mov.CurrencyId.CurrencyId; //5 Currency
                var cond = ""; //33
                var wttim = mov.ReceiptId.CreateTime.ToString("HHmmss"); //6 Send time
                var sent = ""; //8 Send date
                var usName = mov.CashierUserId.UserCode.ToString(); //10 User Code
                // The fidelity card barcode, or blank when the movement has no card or the card
                // has no barcode.
                var xblnr = mov.FidelityCardId?.CardBarcode != null ? mov.FidelityCardId?.CardBarcode : ""; //13 Barcode fidelity card
                var numpro = promotionCode == null ? "" : promotionCode; //10 Promotion code
                var wkateg = ""; //3 
                var zzag = ""; //1
                var posnr = ""; //3

                // mandt is not padded, so the client code's length decides where every following
                // column starts. All referenced objects (store, style, product, receipt, cashier,
                // currency) must be non-null, since they are dereferenced without checks.
                var row = mandt +
                        vkorg.PadRight(10) +
                        vtweg +
                        matnr.PadRight(18) +
                        szeCode.PadRight(8) +
                        barcode.PadRight(16) +
                        belnr.PadRight(10) +
                        budat.PadRight(8) +
                        voucherCode.PadRight(6) +
                        bldat.PadRight(3) +
                        vkgrp.PadRight(1) +
                        qtdmov.PadRight(13) +
                        vlliqu.PadRight(13) +
                        vldesc.PadRight(13) +
                        cdcaus.PadRight(6) +
                        vrkme.PadRight(3) +
                        waers.PadRight(5) +
                        cond.PadRight(33) +
                        wttim.PadRight(6) +
                        sent.PadRight(8) +
                        usName.PadRight(10) +
                        xblnr.PadRight(13) +
                        numpro.PadRight(10) +
                        wkateg.PadRight(3) +
                        zzag.PadRight(1) +
                        posnr.PadRight(3);
                m.AppendLine(row);
            }

            return m.ToString();
        }

        /// <summary>
        /// For each store, writes MOV files in a fixed order: day closes, goods-in from deliveries,
        /// delivery documents, goods-in from orders, inventories. All five use the
        /// progressiveNumber field, which is never reset here, so the numbers keep rising across
        /// stores and across calls on the same instance. An exception in any step leaves this
        /// method, so later steps and stores wait for the next run.
        /// </summary>
        private void ExportMovementsToSAP()
        {

            CheckDirExists(SapExportDir_MOV);
            var stores = GetStores();

            foreach (var store in stores)
            {
                // Logs the store code, then the name of each step before it runs, so the debug log
                // shows which step of which store failed.
                LogHelper.LogDebug(store.Code);

                LogHelper.LogDebug("ExportReceiptsAndManualMovements");
                ExportReceiptsAndManualMovements(store);

                LogHelper.LogDebug("ExportEntranceGoodsDelivery");
                ExportEntranceGoodsDelivery(store);

                LogHelper.LogDebug("ExportDeliveryDocuments");
                ExportDeliveryDocuments(store);

                LogHelper.LogDebug("ExportEntranceGoodsOrders");
                ExportEntranceGoodsOrders(store);

                LogHelper.LogDebug("ExportInventories");
                ExportInventories(store);
            }
        }

        /// <summary>
        /// Writes one MOV file for each certified and received delivery document of the store not
        /// yet marked MOV-DDT. Rows come from the movements linked to each detail through
        /// MovementsCollection1, so a detail without movements adds nothing. A document with no
        /// movements still gets a file holding only the control and header lines, and is marked.
        /// </summary>
        private void ExportDeliveryDocuments(Stores store)
        {

            var deliveryDocumentsToExport = GetDeliveryDocuments(store.StoreId);
            var documentService = new DocumentServices(unitOfWork);

            foreach (var deliveryDocument in deliveryDocumentsToExport)
            {
                progressiveNumber++;
                SapMovementHeader sapMovementHeader = new SapMovementHeader()
                {
                    DocumentNumber = Convert.ToDateTime(deliveryDocument.CertifyTime).ToString("yyMMdd") + "-" + deliveryDocument.StoreId.Code + "-" + deliveryDocument.DocumentNumber.PadLeft(5, '0'),
                    DocumentDate = Convert.ToDateTime(deliveryDocument.CertifyTime).Date,
                    RegistrationDate = Convert.ToDateTime(deliveryDocument.CertifyTime).Date,
                    Rows = new List<SapMovementRow>()
                };

                foreach (var row in deliveryDocument.DeliveryDocumentDetailsCollection)
                {
                    if (row.MovementsCollection1.Count != 0)
                    {
                        foreach (var mov in row.MovementsCollection1)
                        {
                            var rowMov = new SapMovementRow()
                            {
                                SapStoreCode = mov.StoreId.ExternalCode,
                                DestinationSapStoreCode = mov.StoreId.ExternalCode,
                                CauseCode = mov.CauseId.ExternalCode,
                                ProductCode = mov.StyleId.ProductId.Code,
                                ColorCode = mov.StyleId.ColorId.Code,
                                SizeCode = mov.StyleId.SizeId.Code,
                                Quantity = mov.Quantity,
                                UnitOfMeasureCode = mov.StyleId.ProductId?.UnitOfMeasureId.Code,
                                CompanyIsInConsignment = mov.StoreId.CompanyId.IsInConsignment,
                            };

                            sapMovementHeader.Rows.Add(rowMov);
                        }
                    }
                }

                var fileContent = SerializeSapMovementIntoEdiFormat(sapMovementHeader);
                SaveMOVFileToDisc(fileContent, progressiveNumber, store.Code);
                // The document number and id are written as text. The id becomes the ExportData
                // key matched by GetDeliveryDocuments.
                documentService.MarkDocumentAsExported(
                    documentType: "MOV-DDT",
                    storeId: store.StoreId,
                    documentNumber: deliveryDocument.DocumentNumber.ToString(),
                    documentDate: Convert.ToDateTime(deliveryDocument.CertifyTime),
                    documentId: deliveryDocument.DeliveryDocumentId.ToString());
            }
        }

        /// <summary>
        /// Name is kind, current time to the second, progressive number padded to 4 and store code:
        /// progressive 7, store 042 gives MOV&lt;yyyyMMddHHmmss&gt;0007042.txt. Within one second
        /// only the number keeps two names apart. File.WriteAllText replaces an existing file of
        /// the same name and writes UTF-8.
        /// </summary>
        private void SaveMOVFileToDisc(string fileContent, int progressiveNumber, string storeCode)
        {
            string fileName = "MOV" + DateTime.Now.ToString("yyyyMMddHHmmss") + progressiveNumber.ToString().PadLeft(4, '0') + storeCode + ".txt";
            System.IO.File.WriteAllText(Path.Combine(SapExportDir_MOV, fileName), fileContent);
        }

        /// <summary>
        /// Same naming as MOV files, in the VEN folder, with the number coming from the caller's
        /// local counter.
        /// </summary>
        private void SaveVENFileToDisc(string fileContent, int progressiveNumber, string storeCode)
        {
            string fileName = "VEN" + DateTime.Now.ToString("yyyyMMddHHmmss") + progressiveNumber.ToString().PadLeft(4, '0') + storeCode + ".txt";
            System.IO.File.WriteAllText(Path.Combine(SapExportDir_VEN, fileName), fileContent);
        }

        /// <summary>
        /// Same naming, in the COR folder. COR and INC files of one day share their progressive
        /// number and are kept apart by folder and prefix.
        /// </summary>
        private void SaveCORFileToDisc(string fileContent, int progressiveNumber, string storeCode)
        {
            string fileName = "COR" + DateTime.Now.ToString("yyyyMMddHHmmss") + progressiveNumber.ToString().PadLeft(4, '0') + storeCode + ".txt";
            System.IO.File.WriteAllText(Path.Combine(SapExportDir_COR, fileName), fileContent);
        }

        /// <summary>
        /// Same naming, in the INC folder.
        /// </summary>
        private void SaveINCFileToDisc(string fileContent, int progressiveNumber, string storeCode)
        {
            string fileName = "INC" + DateTime.Now.ToString("yyyyMMddHHmmss") + progressiveNumber.ToString().PadLeft(4, '0') + storeCode + ".txt";
            System.IO.File.WriteAllText(Path.Combine(SapExportDir_INC, fileName), fileContent);
        }

        /// <summary>
        /// Emits the control line, one header line and then one line per row, each ended by
        /// Environment.NewLine through AppendLine. The header is the record tag padded to 63, both
        /// dates as yyyyMMdd, the document number padded to 16, blank reference, customer and text
        /// fields, and a fixed movement code padded to 20. A document number longer than 16
        /// characters is not cut, and it shifts the fields after it.
        /// </summary>
        public string SerializeSapMovementIntoEdiFormat(SapMovementHeader sapMovementHeader)
        {
            var m = new StringBuilder();
            // A literal with fixed spacing. Only the two parameters vary, so their lengths move
            // every column after them on this line.
            m.AppendLine($"EDI_DC40_U                         2   /AFS/WMMBID02                                               WMMBXY                                           TRFC      LS  POS_S2                                                                                               SAPAF{SAPTestParameter}    LS  AF{SAPTestParameter}CLNT{SAPClientCode}                                                                                                                                                                                                                                             ");

            var headerTestata = "E2MBXYH".PadRight(63);
            var dataDocumento = sapMovementHeader.DocumentDate.ToString("yyyyMMdd").PadRight(8);
            var dataRegistrazione = sapMovementHeader.RegistrationDate.ToString("yyyyMMdd").PadRight(8);
            var codiceDocumento = sapMovementHeader.DocumentNumber.ToString().PadRight(16);
            var referenzaInterna = "".PadRight(25);
            var documentoRiferimento = "".PadRight(16);
            var idCliente = "".PadRight(10);
            var causaleMovimentoMerci = "MB11".PadRight(20);

            m.AppendLine(headerTestata + dataDocumento + dataRegistrazione + codiceDocumento + referenzaInterna + documentoRiferimento + idCliente + causaleMovimentoMerci);

            foreach (var row in sapMovementHeader.Rows)
            {
                var rowContent = GetLinesForMOVFile(row);
                m.AppendLine(rowContent);
            }
            return m.ToString();
        }

        /// <summary>
        /// Same layout as the movement serializer, for accounting registrations: a control line,
        /// one header line built from the header's date, currency, store code and id, then one line
        /// per row. A type of INC selects document type IN, and any other value selects CN.
        /// </summary>
        public string SerializeSapAccountRegistrationIntoEdiFormat(SapAccountantRegistrationHeader sapAccountantRegistrationHeader, string type)
        {
            var m = new StringBuilder();
            m.AppendLine($"EDI_DC40_U                         2   FIDCCP02                                                    FIDCC2                                           IDOCIN    US  FILEIN                                                                                               SAPAF{SAPTestParameter}    LS  AF{SAPTestParameter}CLNT{SAPClientCode}");

            var headerTestata = "E2FIKPF".PadRight(63);
            var xblnr = "B001".PadRight(6); //6 Reference
            var bktxt = "".PadRight(10); //10 Document header text

            // Four-digit year of the document date. The date is also written three times as
            // yyyyMMdd, for document, posting and transaction date.
            var gjahr = sapAccountantRegistrationHeader.DocumentDate.Year.ToString().PadRight(4); //4 Year of record
            var blart = type == "INC" ? "IN".PadRight(2) : "CN".PadRight(2); //2 Document type
            var bldat = sapAccountantRegistrationHeader.DocumentDate.Date.ToString("yyyyMMdd").PadRight(8); //8 Document date in document
            var budat = sapAccountantRegistrationHeader.DocumentDate.Date.ToString("yyyyMMdd").PadRight(8); //8 Posting date
            // Month padded to 2, so March gives 03.
            var monat = sapAccountantRegistrationHeader.DocumentDate.Month.ToString().PadLeft(2, '0'); //2 Period
            var wwert = sapAccountantRegistrationHeader.DocumentDate.Date.ToString("yyyyMMdd").PadRight(8); //8 Trasaction Date
            var tcode = "".PadRight(12);
            var bstat = "FB01".PadRight(4); //4 Document status
            var xblnr1 = "".PadRight(16);
            var awkey = "".PadRight(16);
            var bkpftext = "".PadRight(25);
            // CurrencyId is padded without a null check, so a header must always carry a currency.
            var waers = sapAccountantRegistrationHeader.CurrencyId.PadRight(5); //5 Currency key
            var kursf = "".PadRight(11);
            var infogrp = "RFBU".PadRight(4); //4 Group information
            var entliq = "BKPF".PadRight(5); //5 Status for called up document, changed by...
            var stgrd = "".PadRight(10); //10 Reason reversal code
            var stjah = "".PadRight(10); //10 Accounting document type

            var tstname = "AF01".PadRight(4);//AF01 4 Name START FUNCTION MODULE - fixed value
            var bnamf = "".PadRight(5);
            var stmc = sapAccountantRegistrationHeader.CurrencyId.PadRight(5); //5 Complete Document Currency
            var stmo = "".PadRight(5); //5 Compl. Doc. Curr. of the Company Crcy
            var extrat = "".PadRight(11); //11 Compl. Exchange rate
            var extrat2 = "".PadRight(11); //11 Complete Exchange rate
            var xref3 = "".PadRight(1);
            var xrfEo = "".PadRight(1);
            var xrfEOLM = "".PadRight(1);
            var xrfEOlmo = "".PadRight(1);

            var gqu1 = "".PadRight(2);
            var gqu2 = "".PadRight(2);
            var zzConsno = "".PadRight(4);
            var zzTrans = "".PadRight(10);
            var zzPtla = "".PadRight(10);
            var zzPtlda = "".PadRight(4);
            var xObyt = "".PadRight(1);
            var zzIntfu = "".PadRight(12);
            var zzIntfs = "".PadRight(12);
            var zzIntfd = "".PadRight(12);
            var zzIntfo = "".PadRight(1);
            var zzxwithh = "".PadRight(4);
            var zTdw = "".PadRight(3);
            var zXund = "".PadRight(1);
            var zzCacno = "".PadRight(10);
            var zzCactyp = "".PadRight(4);
            var zTable = "".PadRight(5);
            var zName = "".PadRight(10);
            var zRait = "".PadRight(10);

            var xRef4 = "".PadRight(50);

            // Store code, year and registration id padded to 8: store 042, id 315 gives
            // 042YYYY00000315, which is 15 characters and then padded to 20.
            var msTypelInt = sapAccountantRegistrationHeader.StoreCode + sapAccountantRegistrationHeader.DocumentDate.Year.ToString() + sapAccountantRegistrationHeader.AccountantRegistrationId.ToString().PadLeft(8, '0');
            var msTypeIntRef = msTypelInt.PadRight(20);
            var msTypeInt1 = "".PadRight(20);
            var opName = "".PadRight(35);
            var spName = "".PadRight(2);
            var noRt = "".PadRight(4);

            // The join order differs from the declaration order: stmc and stmo come before bnamf,
            // and zzTrans and zzPtla before zzConsno. The line follows the order written here.
            m.AppendLine(headerTestata + xblnr + bktxt + gjahr + blart + bldat + budat + monat + wwert + tcode + bstat + xblnr1 + awkey + bkpftext + waers + kursf + infogrp + entliq + stgrd + stjah + tstname + stmc + stmo + bnamf + extrat + extrat2 + xref3 + xrfEo + xrfEOLM + xrfEOlmo + gqu1 + gqu2 + zzTrans + zzPtla + zzConsno + zzPtlda + xObyt + zzIntfu + zzIntfs + zzIntfd + zzIntfo + zzxwithh + zTdw + zXund + zzCacno + zzCactyp + zTable + zName + zRait + xRef4 + msTypeIntRef + msTypeInt1 + opName + spName + noRt);

            foreach (var row in sapAccountantRegistrationHeader.Rows)
            {
                var rowContent = GetLinesForINCandCORFile(row);
                m.AppendLine(rowContent);
            }
            return m.ToString();
        }

        /// <summary>
        /// Writes one MOV file for each certified and received goods-in of the store not yet marked
        /// MOV-EGO, built from the movements of its order details. A goods-in without order details
        /// writes no file and is not marked, so it is checked again on every run, although the
        /// progressive number still advances for it.
        /// </summary>
        private void ExportEntranceGoodsOrders(Stores store)
        {
            var entranceGoodsToExport = GetEntranceGoods(store.StoreId, "MOV-EGO");
            var documentService = new DocumentServices(unitOfWork);

            foreach (var entranceGood in entranceGoodsToExport)
            {
                progressiveNumber++;

                var sapMovementHeader = new SapMovementHeader()
                {
                    DocumentNumber = Convert.ToDateTime(entranceGood.CertifyTime).ToString("yyMMdd") + "-" + entranceGood.StoreId.Code + "-" + entranceGood.EntranceNumber.ToString().PadLeft(5, '0'),
                    DocumentDate = entranceGood.DocumentDate.Date,
                    RegistrationDate = Convert.ToDateTime(entranceGood.CertifyTime).Date,
                    Rows = new List<SapMovementRow>()
                };

                if (entranceGood.EntranceGoodsOrderDetailsCollection.Count != 0)
                {
                    foreach (var entranceGoodDetail in entranceGood.EntranceGoodsOrderDetailsCollection)
                    {
                        foreach (var mov in entranceGoodDetail.MovementsCollection)
                        {
                            var rowMov = new SapMovementRow()
                            {
                                SapStoreCode = mov.StoreId.ExternalCode,
                                DestinationSapStoreCode = mov.StoreId.ExternalCode,
                                CauseCode = mov.CauseId.ExternalCode,
                                ProductCode = mov.StyleId.ProductId.Code,
                                ColorCode = mov.StyleId.ColorId.Code,
                                SizeCode = mov.StyleId.SizeId.Code,
                                Quantity = mov.Quantity,
                                UnitOfMeasureCode = mov.StyleId.ProductId?.UnitOfMeasureId.Code,
                                CompanyIsInConsignment = mov.StoreId.CompanyId.IsInConsignment,
                            };
                            sapMovementHeader.Rows.Add(rowMov);
                        }
                    }

                    var fileContent = SerializeSapMovementIntoEdiFormat(sapMovementHeader);
                    SaveMOVFileToDisc(fileContent, progressiveNumber, store.Code);
                    documentService.MarkDocumentAsExported(
                        documentType: "MOV-EGO",
                        storeId: store.StoreId,
                        documentNumber: entranceGood.EntranceNumber.ToString(),
                        documentDate: Convert.ToDateTime(entranceGood.CertifyTime),
                        documentId: entranceGood.EntranceGoodsId.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one MOV file for each certified and received goods-in not yet marked MOV-EGD. Its
        /// rows are every movement linked to any detail of the delivery document the goods-in
        /// refers to, not its own details. Each goods-in not yet marked MOV-EGD is written here,
        /// whether or not it has order details, and one without such movements gets a file with no
        /// rows and is marked.
        /// </summary>
        private void ExportEntranceGoodsDelivery(Stores store)
        {
            var entranceGoodsToExport = GetEntranceGoods(store.StoreId, "MOV-EGD");
            var documentService = new DocumentServices(unitOfWork);

            foreach (var entranceGood in entranceGoodsToExport)
            {
                var movements = GetMovementsForEntranceGoodDeliveryDetails(entranceGood);
                progressiveNumber++;

                var sapMovementHeader = new SapMovementHeader()
                {
                    DocumentNumber = Convert.ToDateTime(entranceGood.CertifyTime).ToString("yyMMdd") + "-" + entranceGood.StoreId.Code + "-" + entranceGood.EntranceNumber.ToString().PadLeft(5, '0'),
                    DocumentDate = entranceGood.DocumentDate.Date,
                    RegistrationDate = Convert.ToDateTime(entranceGood.CertifyTime).Date,
                    Rows = new List<SapMovementRow>()
                };

                foreach (var mov in movements)
                {
                    var rowMov = new SapMovementRow()
                    {
                        SapStoreCode = mov.StoreId.ExternalCode,
                        DestinationSapStoreCode = mov.StoreId.ExternalCode,
                        CauseCode = mov.CauseId.ExternalCode,
                        ProductCode = mov.StyleId.ProductId.Code,
                        ColorCode = mov.StyleId.ColorId.Code,
                        SizeCode = mov.StyleId.SizeId.Code,
                        Quantity = mov.Quantity,
                        UnitOfMeasureCode = mov.StyleId.ProductId?.UnitOfMeasureId.Code,
                        CompanyIsInConsignment = mov.StoreId.CompanyId.IsInConsignment

                    };
                    // Example: a C34 movement of -3 is written as S34 with quantity 3. Positive
                    // C34 movements and every other cause pass unchanged.
                    if (mov.CauseId.ExternalCode == "C34" && mov.Quantity < 0)
                    {
                        rowMov.CauseCode = "S34"; //Rapportino merce cambiata -> Scarico mag. Centrale
                        rowMov.Quantity = Math.Abs(mov.Quantity);  //ConverteQuantita' in positivo
                    }


                    sapMovementHeader.Rows.Add(rowMov);
                }

                var fileContent = SerializeSapMovementIntoEdiFormat(sapMovementHeader);

                SaveMOVFileToDisc(fileContent, progressiveNumber, store.Code);
                documentService.MarkDocumentAsExported(
                    documentType: "MOV-EGD",
                    storeId: store.StoreId,
                    documentNumber: entranceGood.EntranceNumber.ToString(),
                    documentDate: Convert.ToDateTime(entranceGood.CertifyTime),
                    documentId: entranceGood.EntranceGoodsId.ToString());
            }
        }

        /// <summary>
        /// Writes one MOV file for each day close of register 1 not yet marked MOV-SDC. Rows are
        /// the store's receipt movements plus its movements tied to no receipt, delivery, goods-in
        /// or inventory, taken in the window after the previous close up to this close. Unlike VEN,
        /// a close with no movements is still written and marked.
        /// </summary>
        private void ExportReceiptsAndManualMovements(Stores store)
        {
            var storeDayClosesToExport = GetStoreDayClosesNotExported(store.StoreId, "MOV-SDC");
            var documentService = new DocumentServices(unitOfWork);

            foreach (var storeDayClose in storeDayClosesToExport)
            {
                progressiveNumber++;
                var previousStoreDayCloseDate = GetPreviousStoreDayCloseDate(storeDayClose);
                var movements = GetMovementsForReceiptsAndManualMovements(storeDayClose, previousStoreDayCloseDate);
                SapMovementHeader sapMovementHeader = new SapMovementHeader()
                {
                    DocumentNumber = storeDayClose.CertifyTime.ToString("yyMMddHHmm-") + store.Code + storeDayClose.CashRegister.ToString().PadLeft(2, '0'),
                    DocumentDate = storeDayClose.Day.Date,
                    RegistrationDate = storeDayClose.Day.Date,
                    Rows = new List<SapMovementRow>()
                };

                foreach (var mov in movements)
                {
                    var rowMov = new SapMovementRow()
                    {
                        SapStoreCode = mov.StoreId.ExternalCode,
                        DestinationSapStoreCode = mov.StoreId.ExternalCode,
                        CauseCode = mov.CauseId.ExternalCode,
                        ProductCode = mov.StyleId.ProductId.Code,
                        ColorCode = mov.StyleId.ColorId.Code,
                        SizeCode = mov.StyleId.SizeId.Code,
                        Quantity = mov.Quantity,
                        UnitOfMeasureCode = mov.StyleId.ProductId?.UnitOfMeasureId.Code,
                        CompanyIsInConsignment = mov.StoreId.CompanyId.IsInConsignment
                    };

                    // After this step every receipt row is positive, so GetLinesForMOVFile writes
                    // S for it, while manual movements keep their sign. A receipt of -2 becomes 2
                    // and S; a manual movement of -2 stays -2 and H.
                    if (mov.ReceiptId != null) // Converti scontrini in quantita positive
                    {
                        rowMov.Quantity = Math.Abs(mov.Quantity);
                    }

                    sapMovementHeader.Rows.Add(rowMov);
                }
                var fileContent = SerializeSapMovementIntoEdiFormat(sapMovementHeader);
                SaveMOVFileToDisc(fileContent, progressiveNumber, store.Code);
                documentService.MarkDocumentAsExported(
                    documentType: "MOV-SDC",
                    storeId: store.StoreId,
                    documentNumber: sapMovementHeader.DocumentNumber,
                    documentDate: storeDayClose.Day,
                    documentId: storeDayClose.StoreDayCloseId.ToString());
            }
        }

        /// <summary>
        /// Writes one MOV file for each certified inventory of the store not yet marked MOV-INV,
        /// with rows from the inventory's own movements. Unlike deliveries and goods-in, no
        /// received time is required. CertifyTime.Value relies on the query's non-null filter.
        /// </summary>
        private void ExportInventories(Stores store)
        {

            var inventoriesToExport = GetInventories(store.StoreId);
            var documentService = new DocumentServices(unitOfWork);
            foreach (var inventory in inventoriesToExport)
            {
                progressiveNumber++;
                SapMovementHeader sapMovementHeader = new SapMovementHeader()
                {
                    DocumentNumber = Convert.ToDateTime(inventory.CertifyTime).ToString("yyMMdd") + "-" + inventory.StoreId.Code + "-" + inventory.InventoryNumber.ToString().PadLeft(5, '0'),
                    DocumentDate = inventory.CertifyTime.Value.Date,
                    RegistrationDate = inventory.CertifyTime.Value.Date,
                    Rows = new List<SapMovementRow>()
                };

                foreach (var mov in inventory.MovementsCollection)
                {
                    var rowMov = new SapMovementRow()
                    {
                        SapStoreCode = mov.StoreId.ExternalCode,
                        DestinationSapStoreCode = mov.StoreId.ExternalCode,
                        CauseCode = mov.CauseId.ExternalCode,
                        ProductCode = mov.StyleId.ProductId.Code,
                        ColorCode = mov.StyleId.ColorId.Code,
                        SizeCode = mov.StyleId.SizeId.Code,
                        Quantity = mov.Quantity,
                        UnitOfMeasureCode = mov.StyleId.ProductId?.UnitOfMeasureId.Code,
                        CompanyIsInConsignment = mov.StoreId.CompanyId.IsInConsignment,
                    };

                    sapMovementHeader.Rows.Add(rowMov);
                }

                var fileContent = SerializeSapMovementIntoEdiFormat(sapMovementHeader);
                SaveMOVFileToDisc(fileContent, progressiveNumber, store.Code);
                documentService.MarkDocumentAsExported(
                    documentType: "MOV-INV",
                    storeId: store.StoreId,
                    documentNumber: inventory.InventoryNumber.ToString(),
                    documentDate: inventory.CertifyTime.Value,
                    documentId: inventory.InventoryId.ToString());
            }
        }

        /// <summary>
        /// Builds one row line: the record tag padded to 63, then a long run of fixed-width fields,
        /// most of them blank. The values that vary are the product code, the consignment flag, the
        /// source and destination stores, the debit/credit flag, the quantity, the unit of measure,
        /// the cause and colour/size. Nothing is cut, so a longer value shifts everything after it.
        /// UnitOfMeasureCode and both store codes must be non-null, since they are padded without a
        /// check.
        /// </summary>
        private string GetLinesForMOVFile(SapMovementRow row)
        {
            // A null cause becomes empty so that the padding below does not throw. This changes
            // the row object passed in.
            if (string.IsNullOrEmpty(row.CauseCode))
            {
                row.CauseCode = "";
            }

            // Invariant culture always writes the quantity with a dot, whatever the culture of the
            // machine.
            var numberCulture = CultureInfo.InvariantCulture;

            var cpudf = "";//1 Fixed value
            var handleunitexidintern = "";//1 Fixed value
            var material = row.ProductCode; //18 Material ID (product code)
            var plant = "PR01"; //4 Plant
            var stgeLoc = ""; //4 Storage location
            var batch = ""; //10 Batch
            var movType = "Z99"; //3 Movement type
            var bwtarType = ""; //1 Valuation Type
            // W only for stores whose company is in consignment, blank otherwise.
            var specialStock = row.CompanyIsInConsignment ? "W" : ""; //1 Special Stock Indicator
            var spCtrlType = "";//1 Stock Type
            var shipToParty = ""; //10 Ship-To Party
            // Left-padded with zeros to 10: external code 1234 gives 0000001234.
            var storeFrom = row.SapStoreCode.PadLeft(10, '0'); //10 StoreFrom
            var noonuse1 = "";
            var noonuse2 = "";
            var entryQnt = "";
            // Zero counts as not positive, so a quantity of 0 gets H.
            var debitCreditInd = row.Quantity > 0 ? "S" : "H"; //S = DEBIT, H = CREDIT
            var noonuse3 = "";
            var stMatnr = ""; // Serial number management
            var serialNo = "";// Serial number management
            // Keeps the sign, so -3 is written as -3 and its direction shows both here and in the
            // flag above.
            var entryQnt3 = row.Quantity.ToString(numberCulture); //15 Quantità movimentata
            var baseUom = row.UnitOfMeasureCode; //3 Base Unit of Measurement
            var noonuse4 = "";
            var noonuse5 = "";
            var ismMovD = "";
            var elpontzApp = "";
            var entryUom = "";
            var cause = row.CauseCode; //50 Movement reason (text)
            var storeTo = row.DestinationSapStoreCode.PadLeft(10, '0'); //Destination store
            var noonuse6 = "";
            var noonuse7 = "";
            var noonuse8 = "";
            var vendor = "";
            var recvPlant = "";
            var recvStgeLoc = "";
            var recvBatch = "";
            var batchOrigin = "";
            var serconfnr = "";
            var batchHasVariant = "";
            var gravuInd = "";
            var varcond = "";
            var importedst = "";
            var group = "";
            var operat = "";
            var phase = "";
            var components = "";
            var cestatus = "";
            var distributioncChannel = "";
            var gmDate = "";
            var gmTime = "";
            var proceed = "";
            var origGr = "";
            var origGrGR = "";
            var produdate = "";
            var bomComponent = "";
            var relMatnrItem = "";
            var bomExplosionItem = "";
            var sernpReqProfile = "";
            var serialIndicator = "";
            var recordModeLikp = "";
            var counter = "";
            var iuid = "";
            var iuidRelMvtType = "";
            var goodsmvtpur = "";
            var service = "";
            var serviceitem = "";
            var asnnum = "";
            var recInd = "";
            var listid = "";
            var totAmt = "";
            var itEan = "";
            var noonuse9 = "";
            var noonuse10 = "";
            var noonuse11 = "";
            var noonuse12 = "";
            var noonuse13 = "";
            var noonuse14 = "";
            var noonuse15 = "";
            var noonuse16 = "";
            var noonuse17 = "";
            var noonuse18 = "";
            var noonuse19 = "";
            var noonuse20 = "";
            var noonuse21 = "";
            var noonuse22 = "";
            var noonuse23 = "";
            var noonuse24 = "";
            var noonuse25 = "";
            var noonuse26 = "";
            // Colour and size joined by a slash, for example 001/M, then padded to 8. It is
            // written twice in the line.
            var reservation = row.ColorCode + "/" + row.SizeCode; //8 Reservation
            var noonuse27 = "";
            var noonuse28 = "";
            var noonuse29 = "";
            var Identificativo_unico_di_articolo_IUID = "";//Fixed value
            var Numero_massimo_di_istanze = "1";//Fixed value
            var noonuse30 = "";
            var noonuse31 = "";
            var noonuse32 = "";
            var noonuse33 = "";
            var noonuse34 = "";

            // The line ends by repeating reservation and Numero_massimo_di_istanze after the last
            // noonuse fields. Every width here fixes where the following field starts, so adding
            // or changing one shifts the rest of the line.
            return "E2J3XYI".PadRight(63) +
                          cpudf.PadRight(1) +
                          handleunitexidintern.PadRight(1) +
                          material.PadRight(18) +
                          plant.PadRight(4) +
                          stgeLoc.PadRight(4) +
                          batch.PadRight(10) +
                          movType.PadRight(3) +
                          bwtarType.PadRight(1) +
                          specialStock.PadRight(1) +
                          spCtrlType.PadRight(1) +
                          shipToParty.PadRight(10) +
                          storeFrom.PadRight(10) +
                          noonuse1.PadRight(10) +
                          noonuse2.PadRight(6) +
                          entryQnt.PadRight(4) +
                          debitCreditInd.PadRight(1) +
                          noonuse3.PadRight(5) +
                          stMatnr.PadRight(15) +
                          serialNo.PadRight(10) +
                          entryQnt3.PadRight(15) +
                          baseUom.PadRight(3) +
                          noonuse4.PadRight(15) +
                          noonuse5.PadRight(3) +
                          ismMovD.PadRight(10) +
                          elpontzApp.PadRight(5) +
                          entryUom.PadRight(1) +
                          cause.PadRight(50) +
                          storeTo.PadRight(12) +
                          noonuse6.PadRight(25) +
                          noonuse7.PadRight(10) +
                          noonuse8.PadRight(12) +
                          vendor.PadRight(12) +
                          recvPlant.PadRight(4) +
                          recvStgeLoc.PadRight(10) +
                          recvBatch.PadRight(4) +
                          batchOrigin.PadRight(1) +
                          serconfnr.PadRight(18) +
                          batchHasVariant.PadRight(4) +
                          gravuInd.PadRight(4) +
                          varcond.PadRight(10) +
                          importedst.PadRight(1) +
                          group.PadRight(1) +
                          operat.PadRight(3) +
                          phase.PadRight(3) +
                          components.PadRight(10) +
                          cestatus.PadRight(4) +
                          distributioncChannel.PadRight(2) +
                          gmDate.PadRight(2) +
                          gmTime.PadRight(8) +
                          proceed.PadRight(12) +
                          origGr.PadRight(10) +
                          origGrGR.PadRight(10) +
                          produdate.PadRight(8) +
                          bomComponent.PadRight(12) +
                          relMatnrItem.PadRight(10) +
                          bomExplosionItem.PadRight(8) +
                          sernpReqProfile.PadRight(4) +
                          serialIndicator.PadRight(10) +
                          recordModeLikp.PadRight(14) +
                          counter.PadRight(4) +
                          iuid.PadRight(15) +
                          iuidRelMvtType.PadRight(3) +
                          goodsmvtpur.PadRight(15) +
                          service.PadRight(10) +
                          serviceitem.PadRight(1) +
                          asnnum.PadRight(15) +
                          recInd.PadRight(15) +
                          listid.PadRight(12) +
                          totAmt.PadRight(1) +
                          itEan.PadRight(1) +
                          noonuse9.PadRight(10) +
                          noonuse10.PadRight(1) +
                          noonuse11.PadRight(4) +
                          noonuse12.PadRight(10) +
                          noonuse13.PadRight(4) +
                          noonuse14.PadRight(4) +
                          noonuse15.PadRight(10) +
                          noonuse16.PadRight(4) +
                          noonuse17.PadRight(15) +
                          noonuse18.PadRight(1) +
                          noonuse19.PadRight(6) +
                          noonuse20.PadRight(10) +
                          noonuse21.PadRight(1) +
                          noonuse22.PadRight(3) +
                          noonuse23.PadRight(5) +
                          noonuse24.PadRight(5) +
                          noonuse25.PadRight(8) +
                          noonuse26.PadRight(8) +
                          reservation.PadRight(8) +
                          noonuse27.PadRight(1) +
                          noonuse28.PadRight(12) +
                          noonuse29.PadRight(6) +
                          Identificativo_unico_di_articolo_IUID.PadRight(4) +
                          Numero_massimo_di_istanze.PadRight(16) +
                          noonuse30.PadRight(4) +
                          noonuse31.PadRight(10) +
                          noonuse32.PadRight(6) +
                          noonuse33.PadRight(10) +
                          noonuse34.PadRight(6) +
                          reservation.PadRight(8) +
                          Numero_massimo_di_istanze.PadRight(16);
        }
        /// <summary>
        /// Builds one accounting row line. DebitCreditSign A selects posting code 50, flag H and
        /// the Credit amount; any other sign selects 40, S and the Debit amount. RegistrationType
        /// then decides which optional columns are filled: V fills the tax columns and uses the
        /// accountant code as account; E and H fill the value date and status CP0; F and G fill the
        /// store code as a 12-wide account; and each type builds its own partner field.
        /// </summary>
        private string GetLinesForINCandCORFile(SapAccountantRegistrationRow row)
        {
            var spaces = "";
            var headerPosition = "E2FISEG";
            // Row number padded to 3 with zeros: row 5 gives 005.
            var position = row.RowNumber.ToString().PadLeft(3, '0');
            var bschl = row.DebitCreditSign == 'A' ? "50" : "40";
            var koart = "S";
            var shkzg = row.DebitCreditSign == 'A' ? "H" : "S";
            var mwskz = Left(row.VatCode, 2);
            // Sign A with Credit 1234.5 gives 1234.50. The same text fills three amount columns
            // below, written without thousands separators.
            var wrbtr = (row.DebitCreditSign == 'A' ? row.Credit : row.Debit).ToString("F2", new CultureInfo("EN"));
            var dmbtr = wrbtr;
            var fwbas = wrbtr;
            var hwbas = wrbtr;
            // Used only by V rows, which write it into two tax columns. Other types leave those
            // columns blank.
            var mwsts = row.ValueVatExcluded.ToString("F2", new CultureInfo("EN"));
            var dqbtr = row.RegistrationType == 'V' ? mwsts : "";
            var wmwst = row.RegistrationType == 'V' ? mwsts : "";
            var quflag = row.RegistrationType == 'V' ? "A" : "";
            var xegld = row.RegistrationType == 'V' ? "MWS" : "";
            // E and H rows get the document date as value date. V rows leave the due-date column
            // blank, and every other type gets the document date there.
            var valut = row.RegistrationType == 'E' || row.RegistrationType == 'H' ? row.DocumentDate.ToString("yyyyMMdd") : "";
            var zfbdt = row.RegistrationType == 'V' ? "" : row.DocumentDate.ToString("yyyyMMdd");
            var sgtxt = row.Notes;
            var follow = "";
            var needflag = "RFBU";
            // E and H give CP0, V gives 1, and F and G leave it blank.
            var status = row.RegistrationType == 'E' || row.RegistrationType == 'H' ? "CP0" : row.RegistrationType == 'V' ? "1" : "";
            // Left-padded with zeros to 10 when written: 12345 gives 0000012345. V rows use the
            // accountant code, and every other type uses the store's external code.
            var saknr = row.RegistrationType == 'V' ? row.AccountantCode : row.StoreExternalCode;
            var hkont = row.RegistrationType == 'F' || row.RegistrationType == 'G' ? row.StoreExternalCode.PadLeft(10, '0') : "";

            // With store code 42: E or H gives TRA  0000000042, G gives VEN  0000000042, V gives
            // MWS42, and F with accountant code C1 gives C1   0000000042. Any other type leaves it
            // blank.
            var eParten1 = row.RegistrationType == 'E' || row.RegistrationType == 'H' ? "TRA  " + row.StoreExternalCode.PadLeft(10, '0') :
                row.RegistrationType == 'G' ? "VEN  " + row.StoreExternalCode.PadLeft(10, '0') :
                row.RegistrationType == 'V' ? "MWS" + row.StoreExternalCode :
                row.RegistrationType == 'F' ? row.AccountantCode.PadRight(5) + row.StoreExternalCode.PadLeft(10, '0') : "";

            // The blank stretches padded to 27, 30, 96, 380 and so on hold columns this row does
            // not use, and their widths fix where the filled columns fall. Notes, and the codes
            // the row's type uses, must be non-null, since they are padded without checks.
            return headerPosition.PadRight(63) +
                      position.PadLeft(3) +
                      spaces.PadRight(27) +
                      bschl.PadRight(2) +
                      koart.PadRight(1) +
                      shkzg.PadRight(1) +
                      spaces.PadRight(8) +
                      mwskz.PadRight(2) +
                      dmbtr.PadRight(15) +
                      spaces.PadRight(30) +
                      fwbas.PadRight(15) +
                      spaces.PadRight(15) +
                      hwbas.PadRight(15) +
                      spaces.PadRight(5) +
                      dqbtr.PadRight(15) +
                      wmwst.PadRight(15) +
                      quflag.PadRight(1) +
                      xegld.PadRight(3) +
                      valut.PadRight(8) +
                      zfbdt.PadRight(18) +
                      sgtxt.PadRight(50) +
                      follow.PadRight(9) +
                      needflag.PadRight(4) +
                      spaces.PadRight(24) +
                      status.PadRight(3) +
                      spaces.PadRight(96) +
                      saknr.PadLeft(10, '0') +
                      spaces.PadRight(380) +
                      hkont.PadRight(12) +
                      spaces.PadRight(43) +
                      eParten1.PadRight(20) +
                      spaces.PadRight(122);
        }

        /// <summary>
        /// Refreshes the registrations of the last 30 days through the stored procedure, reads them
        /// back, groups them by store, company and document date, and exports a COR and an INC file
        /// for each company-1 group not yet marked. A day with unequal debit and credit totals is
        /// logged and skipped. An error on one day never stops the other days, and an error outside
        /// the loop is only logged.
        /// </summary>
        private void ExportAccountantRegistrationToSAP()
        {
            var documentService = new DocumentServices(unitOfWork);
            try
            {
                // Today at midnight minus 30 days. RegisterFiscalDays works out its own start date
                // the same way, so both cover the same window.
                var minDate = DateTime.Now.Date.AddDays(-30);
                RegisterFiscalDays();
                var accountantRegistrationService = new AccountantRegistrationService(unitOfWork);
                var accountantRegistrations = accountantRegistrationService.List(minDate, DateTime.Now);
                // The grouping is lazy, so each Count() call and the loop below group the list
                // again.
                var storeDayRegistrations = accountantRegistrations.GroupBy(ar => new { ar.StoreId, ar.StoreCode, ar.CompanyId, ar.DocumentDate })
                    .Select(gar => new StoreDayRegistration
                    {
                        StoreId = gar.Key.StoreId,
                        StoreCode = gar.Key.StoreCode,
                        CompanyId = gar.Key.CompanyId,
                        DocumentDate = gar.Key.DocumentDate,
                        AccountantRegistrations = gar.ToList(),
                        DebitSum = gar.Sum(x => x.Debit),
                        CreditSum = gar.Sum(x => x.Credit)
                    });
                LogHelper.LogInfo($"{storeDayRegistrations.Count()} new Store-Days (from AccountantRegistrations) to export, starting from {minDate}");
                if (storeDayRegistrations.Count() == 0)
                    return;

                var errors = 0;
                var total = storeDayRegistrations.Count();
                // A local counter that hides the field, so COR/INC numbering restarts at 1 on each
                // call. The COR and INC files of one day share the same number.
                var progressiveNumber = 0;

                foreach (var storeDay in storeDayRegistrations)
                {
                    try
                    {
                        // Other companies are skipped before the counter advances, but total
                        // counts them too, so the log can end below total, as [3/10].
                        if (storeDay.CompanyId != 1)
                            continue;
                        progressiveNumber++;
                        LogHelper.LogDebug($"[{progressiveNumber}/{total}] Day {storeDay.DocumentDate} Store {storeDay.StoreCode} Company {storeDay.CompanyId}");
                        // Example: debit 100.00 and credit 99.90 throws. The catch below counts
                        // the day as an error and nothing is marked, so the day is tried again
                        // while it stays within the 30-day window.
                        if (storeDay.DebitSum != storeDay.CreditSum)
                        {
                            throw new Exception($"Unbalanced registration, debit={storeDay.DebitSum} credit={storeDay.CreditSum}");
                        }
                        // COR and INC are checked and marked separately, so if the INC export of a
                        // day failed after its COR succeeded, only INC is tried again.
                        if (!documentService.IsDocumentExported("COR", storeDay.StoreId, "", storeDay.DocumentDate))
                        {
                            ExportCORRegistration(storeDay.AccountantRegistrations, progressiveNumber);
                        }
                        if (!documentService.IsDocumentExported("INC", storeDay.StoreId, "", storeDay.DocumentDate))
                        {
                            ExportINCRegistration(storeDay.AccountantRegistrations, progressiveNumber);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The loop goes on to the next day. The total of errors is reported in the
                        // log line after the loop.
                        errors++;
                        LogHelper.LogError($"Error exporting Accountant registrations for Store {storeDay.StoreCode} Day {storeDay.DocumentDate}, skipping this day.", ex);
                        if (ex.InnerException != null)
                            LogHelper.LogError(ex.InnerException.Message);
                    }
                }

                LogHelper.LogInfo($"AccountantRegistrations export completed. {errors} days had errors.");
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.Message);
                if (ex.InnerException != null)
                    LogHelper.LogError(ex.InnerException.Message);
            }
        }

        /// <summary>
        /// Runs the stored procedure from 30 days ago at midnight, with the global command timeout
        /// raised to 900 seconds, and then puts the previous value back. The setting belongs to
        /// ConnectionProviderSql globally, so other commands run in the meantime also get it.
        /// </summary>
        private void RegisterFiscalDays()
        {
            var startDate = DateTime.Now.AddDays(-30).Date;
            LogHelper.LogInfo("Generating Accountant Registrations from " + startDate.ToShortDateString());
            int? oldcommandTimeout = ConnectionProviderSql.GlobalDefaultCommandTimeout;
            ConnectionProviderSql.GlobalDefaultCommandTimeout = 900; //secs
            unitOfWork.ExecuteSproc("AccountantRegisterFiscalDay", new OperandValue(startDate));
            ConnectionProviderSql.GlobalDefaultCommandTimeout = oldcommandTimeout;
        }

        /// <summary>
        /// Exports the company-1 rows of types E, G and V as one COR file. The row with RowNumber 1
        /// among them supplies the header id, date, currency and store code, and the id and store
        /// used to mark the day. With no such rows, or no row 1, it throws, and the caller logs
        /// this as a failed day. A row whose ValueVatExcluded has no value makes .Value throw
        /// InvalidOperationException.
        /// </summary>
        private void ExportCORRegistration(List<AccountantRegistrationDto> accountantRegistrations, int progressiveNumber)
        {
            CheckDirExists(SapExportDir_COR);
            var documentService = new DocumentServices(unitOfWork);
            var elRows = accountantRegistrations.Where(x => x.CompanyId == 1 && (x.RegistrationType == 'E' || x.RegistrationType == 'G' || x.RegistrationType == 'V'));
            if (!elRows.Any())
            {
                throw new Exception("Could not find any accountant registration with RegistrationType E,V,G");
            }
            // Only row 1 provides header values. The other rows carry just their own amounts and
            // codes into the file.
            var header = elRows.FirstOrDefault(x => x.RowNumber == 1);
            if (header == null)
            {
                throw new Exception("Could not find the accountant registration with RegistrationType E,V,G and RowNumber=1");
            }
            var sapHeader = new SapAccountantRegistrationHeader()
            {
                AccountantRegistrationId = header.AccountantRegistrationId,
                DocumentDate = header.DocumentDate,
                CurrencyId = header.CurrencyId,
                StoreCode = header.StoreCode,
                Rows = new List<SapAccountantRegistrationRow>()
            };

            foreach (var ar in elRows)
            {
                sapHeader.Rows.Add(new SapAccountantRegistrationRow()
                {
                    RowNumber = ar.RowNumber,
                    DebitCreditSign = ar.DebitCreditSign,
                    Debit = ar.Debit,
                    Credit = ar.Credit,
                    AccountantCode = ar.AccountantCode,
                    DocumentDate = ar.DocumentDate,
                    ValueVatExcluded = ar.ValueVatExcluded.Value,
                    Notes = ar.Notes,
                    StoreExternalCode = ar.StoreExternalCode,
                    VatCode = ar.CountryVatCode,
                    RegistrationType = ar.RegistrationType
                });
            }

            var fileContent = SerializeSapAccountRegistrationIntoEdiFormat(sapHeader, "COR");
            SaveCORFileToDisc(fileContent, progressiveNumber, header.StoreCode);
            documentService.MarkDocumentAsExported(
                documentType: "COR",
                storeId: header.StoreId,
                documentNumber: "",
                documentId: header.InternalId.ToString(),
                documentDate: header.DocumentDate);
        }
        /// <summary>
        /// Exports the F and H rows as one INC file, with the header taken from their row 1 and the
        /// same throwing rules as the COR export. There is no company filter here; the caller only
        /// passes days of company 1, and each group holds a single company.
        /// </summary>
        private void ExportINCRegistration(List<AccountantRegistrationDto> accountantRegistrations, int progressiveNumber)
        {
            CheckDirExists(SapExportDir_INC);
            var documentService = new DocumentServices(unitOfWork);
            var flRows = accountantRegistrations.Where(x => x.RegistrationType == 'F' || x.RegistrationType == 'H');
            if (!flRows.Any())
            {
                throw new Exception("Could not find any accountant registration with RegistrationType F, H");
            }
            var header = flRows.FirstOrDefault(x => x.RowNumber == 1);
            if (header == null)
            {
                throw new Exception("Could not find the accountant registration with RegistrationType F, H and RowNumber=1");
            }
            var sapHeader = new SapAccountantRegistrationHeader()
            {
                AccountantRegistrationId = header.AccountantRegistrationId,
                DocumentDate = header.DocumentDate,
                CurrencyId = header.CurrencyId,
                StoreCode = header.StoreCode,
                Rows = new List<SapAccountantRegistrationRow>()
            };

            foreach (var ar in flRows)
            {
                sapHeader.Rows.Add(new SapAccountantRegistrationRow()
                {
                    RowNumber = ar.RowNumber,
                    DebitCreditSign = ar.DebitCreditSign,
                    Debit = ar.Debit,
                    Credit = ar.Credit,
                    AccountantCode = ar.AccountantCode,
                    DocumentDate = ar.DocumentDate,
                    ValueVatExcluded = ar.ValueVatExcluded.Value,
                    Notes = ar.Notes,
                    StoreExternalCode = ar.StoreExternalCode,
                    VatCode = ar.CountryVatCode,
                    RegistrationType = ar.RegistrationType
                });
            }

            var fileContent = SerializeSapAccountRegistrationIntoEdiFormat(sapHeader, "INC");
            SaveINCFileToDisc(fileContent, progressiveNumber, header.StoreCode);
            documentService.MarkDocumentAsExported(
                documentType: "INC",
                storeId: header.StoreId,
                documentNumber: "",
                documentId: header.InternalId.ToString(),
                documentDate: header.DocumentDate);
        }

        /// <summary>
        /// One group of registrations per store, company and document date, carrying its debit and
        /// credit totals for the balance check.
        /// </summary>
        private class StoreDayRegistration
        {
            public int StoreId;
            public int CompanyId;
            public string StoreCode;
            public DateTime DocumentDate;
            public List<AccountantRegistrationDto> AccountantRegistrations;
            public decimal CreditSum;
            public decimal DebitSum;
        }

        /// <summary>
        /// Returns null when the movement has no discounts, and the VEN row writes null as blank.
        /// </summary>
        private string GetDiscountCauseCode(Movements movement)
        {
            if (movement.MovementDiscountsCollection.Count == 0)
            {
                return null;
            }

            // The cause comes from the first discount. A discount with none gives no code.
            return movement.MovementDiscountsCollection.FirstOrDefault()?.DiscountCauseId?.Code;
        }

        /// <summary>
        /// Same rule as the cause code: null without discounts, blank in the VEN row.
        /// </summary>
        private string GetPromotionCode(Movements movement)
        {
            if (movement.MovementDiscountsCollection.Count == 0)
            {
                return null;
            }

            // The promotion comes from the first discount. A discount with none gives no code.
            return movement.MovementDiscountsCollection.FirstOrDefault()?.PromotionId?.Code;
        }

        /// <summary>
        /// Receipt movements of the close's store whose receipt time falls after the previous close
        /// and at or before this one. A receipt at exactly the previous close time belongs to the
        /// earlier window. There is no register filter, so receipts of every register of the store
        /// fall into this window.
        /// </summary>
        private List<Movements> GetSalesForStoreDayClose(StoreDayCloses storeDayClose, DateTime previousStoreDayCloseDate)
        {
            var res = unitOfWork.Query<Movements>().Where(x => x.ReceiptId != null
                    && x.ReceiptId.CreateTime <= storeDayClose.CertifyTime && x.ReceiptId.CreateTime > previousStoreDayCloseDate
                    && x.StoreId == storeDayClose.StoreId);
            return res.ToList();
        }

        /// <summary>
        /// The latest earlier close of the same store and register. Without one, the result is
        /// midnight of this close's day, so a first close at 20:15 covers receipts from 00:00 that
        /// day.
        /// </summary>
        private DateTime GetPreviousStoreDayCloseDate(StoreDayCloses storeDayClose)
        {
            var res = unitOfWork.Query<StoreDayCloses>().Where(s => s.StoreDayCloseId != storeDayClose.StoreDayCloseId
                    && s.StoreId.StoreId == storeDayClose.StoreId.StoreId
                    && s.CashRegister == storeDayClose.CashRegister
                    && s.CertifyTime < storeDayClose.CertifyTime).OrderByDescending(s => s.CertifyTime).FirstOrDefault();
            if (res == null)
            {
                return storeDayClose.CertifyTime.Date;
            }

            return res.CertifyTime;
        }

        /// <summary>
        /// Loads every day close into memory, then keeps those of the store that have a received
        /// time, are on register 1 and have no ExportData row for their id as text with this type.
        /// The Any runs one database query per close.
        /// </summary>
        private List<StoreDayCloses> GetStoreDayClosesNotExported(int storeId, string type)
        {
            var storeDayClose = unitOfWork.Query<StoreDayCloses>().ToList();
            var exportDataQuery = unitOfWork.Query<ExportData>();
            return storeDayClose.Where(sdc => !exportDataQuery.Any(x => x.InternalKey == sdc.StoreDayCloseId.ToString() && x.ExportType == type)
                                            && sdc.StoreId.StoreId == storeId && sdc.ReceivedTime != null
                                            && sdc.CashRegister == 1
                                            ).ToList();
        }

        /// <summary>
        /// Same pattern as day closes: delivery documents of the store that are certified and
        /// received and not yet recorded under MOV-DDT.
        /// </summary>
        private List<DeliveryDocuments> GetDeliveryDocuments(int storeId)
        {
            var deliveryDocuments = unitOfWork.Query<DeliveryDocuments>().ToList();
            var exportDataQuery = unitOfWork.Query<ExportData>();
            return deliveryDocuments.Where(dd => !exportDataQuery.Any(x => x.InternalKey == dd.DeliveryDocumentId.ToString() && x.ExportType == "MOV-DDT")
                                            && dd.StoreId.StoreId == storeId && dd.CertifyTime != null && dd.ReceiveTime != null).ToList();
        }

        /// <summary>
        /// The type only selects which export marker excludes a goods-in. The candidates for
        /// MOV-EGO and MOV-EGD are otherwise the same certified and received goods-ins.
        /// </summary>
        private List<EntranceGoods> GetEntranceGoods(int storeId, string type)
        {
            var entranceGoodsToExport = unitOfWork.Query<EntranceGoods>().ToList();
            var exportDataQuery = unitOfWork.Query<ExportData>();
            return entranceGoodsToExport.Where(eg => !exportDataQuery.Any(x => x.InternalKey == eg.EntranceGoodsId.ToString() && x.ExportType == type)
                                            && eg.StoreId.StoreId == storeId && eg.CertifyTime != null
                                            && eg.ReceiveTime != null).ToList();
        }

        /// <summary>
        /// Certified inventories of the store not yet recorded under MOV-INV. No received time is
        /// required.
        /// </summary>
        private List<Inventories> GetInventories(int storeId)
        {
            var inventories = unitOfWork.Query<Inventories>().ToList();
            var exportDataQuery = unitOfWork.Query<ExportData>();
            return inventories.Where(inv => !exportDataQuery.Any(x => x.InternalKey == inv.InventoryId.ToString() && x.ExportType == "MOV-INV")
                                             && inv.StoreId.StoreId == storeId && inv.CertifyTime != null).ToList();
        }

        /// <summary>
        /// Movements whose delivery detail belongs to the delivery document the goods-in refers to.
        /// </summary>
        private List<Movements> GetMovementsForEntranceGoodDeliveryDetails(EntranceGoods entranceGood)
        {
            var res = unitOfWork.Query<Movements>().Where(m => m.DeliveryDocumentDetailsId.DeliveryDocumentId == entranceGood.DeliveryDocumentId);
            return res.ToList();
        }

        /// <summary>
        /// A movement counts either as a receipt movement, by receipt time, or as a free-standing
        /// one, by movement time, and both use the same window between the previous close and this
        /// close.
        /// </summary>
        private List<Movements> GetMovementsForReceiptsAndManualMovements(StoreDayCloses storeDayClose, DateTime previousStoreDayCloseDate)
        {
            var res = unitOfWork.Query<Movements>().Where(x => x.StoreId == storeDayClose.StoreId
                                               && ((x.ReceiptId != null && x.ReceiptId.CreateTime <= storeDayClose.CertifyTime && x.ReceiptId.CreateTime > previousStoreDayCloseDate)
                                                || (x.ReceiptId == null && x.DeliveryDocumentDetailsId == null && x.EntranceGoodsDeliveryDetailId == null && x.EntranceGoodsOrderDetailId == null && x.InventoryId == null && x.MovementTime <= storeDayClose.CertifyTime && x.MovementTime > previousStoreDayCloseDate)));
            return res.ToList();
        }

        /// <summary>
        /// Adds one detail row per MVRGQ line to the header with the same document number,
        /// destination store and source store. A line without a header is logged and dropped.
        /// Numbers that fail to parse become 0, because TryParse sets its out value to 0 on failure
        /// and the result is not checked.
        /// </summary>
        private void CreateDeliveryDocumentDetailsFromMVRGQFile(string costsFilePath, List<DeliveryDocumentDto> deliveryDocuments)
        {
            using (TextFieldParser parser = new TextFieldParser(costsFilePath))
            {
                parser.TextFieldType = FieldType.FixedWidth;
                // A width of -1 takes the rest of the line. Fields used: 0 destination, 3 source,
                // 4 number, 5 row, 6 size, 7 quantity, 8 gross, 9 net, 10 barcode. TextFieldParser
                // trims fields by default.
                parser.FieldWidths = new int[] { 3, 4, 2, 3, 8, 5, 5, 8, 12, 12, 50, -1 };
                while (!parser.EndOfData)
                {
                    var parts = parser.ReadFields();
                    var documentNumber = parts[4];
                    var destinationStoreCode = parts[0];
                    var sourceStoreCode = parts[3];
                    var document = deliveryDocuments.Where(x => x.DocumentNumber == documentNumber
                                && x.DestinationStoreCode == destinationStoreCode
                                && x.SourceStoreCode == sourceStoreCode).FirstOrDefault();
                    if (document == null)
                    {
                        LogHelper.LogError($"Cannot find document header with document number: '{documentNumber}' and source store: '{sourceStoreCode}'");
                        continue;
                    }

                    var cost = new DeliveryDocumentDetailDto();
                    document.DeliveryDocumentDetails.Add(cost);
                    int rowNumber = 0;
                    int.TryParse(parts[5], out rowNumber);
                    cost.RowNumber = rowNumber;

                    int quantity = 0;
                    int.TryParse(parts[7], out quantity);
                    // Quantity is given in thousandths, and integer division drops the remainder:
                    // 00005000 gives 5, 00001500 gives 1.
                    cost.Quantity = quantity / 1000;
                    cost.SizeCode = parts[6].Trim();
                    cost.Barcode = parts[10].Trim();
                    decimal grossUnitValueVatExcluded = 0;
                    decimal.TryParse(parts[8], out grossUnitValueVatExcluded);
                    // Values are given in hundredths: 000000012990 gives 129.90.
                    cost.GrossUnitValueVatExcluded = grossUnitValueVatExcluded / 100;
                    decimal netUnitValueVatExcluded = 0;
                    decimal.TryParse(parts[9], out netUnitValueVatExcluded);
                    cost.NetUnitValueVatExcluded = netUnitValueVatExcluded / 100;
                }
            }
        }

        /// <summary>
        /// Copies the product code (field 8) and colour (field 9) onto every detail row of the
        /// matched header whose RowNumber equals field 5. Rows that no MVRIG line matches keep a
        /// null product and colour when they reach GroupDetailsByStyle.
        /// </summary>
        private void AddProductInfoFromMVRIGFile(string rowsFilePath, List<DeliveryDocumentDto> deliveryDocuments)
        {
            using (TextFieldParser parser = new TextFieldParser(rowsFilePath))
            {
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 3, 4, 2, 3, 8, 5, 1, 3, 20, 10, 4, 4, 12, 3, 5, 12, 12, 12, 8, 12, 10, 3, 4, 3, 8, 5, 2, 4, 5, 1, 10, -1 };
                while (!parser.EndOfData)
                {
                    var documentNumber = "";
                    var sourceStoreCode = "";
                    var destinationStoreCode = "";
                    var rowNumber = 0;

                    var parts = parser.ReadFields();
                    documentNumber = parts[4];
                    sourceStoreCode = parts[3];
                    destinationStoreCode = parts[0];
                    var document = deliveryDocuments.Where(x => x.DocumentNumber == documentNumber
                                && x.DestinationStoreCode == destinationStoreCode
                                && x.SourceStoreCode == sourceStoreCode).FirstOrDefault();
                    if (document == null)
                    {
                        LogHelper.LogError($"Cannot find document header with document number '{documentNumber}" + $" from {sourceStoreCode}'");
                        continue;
                    }
                    rowNumber = 0;
                    int.TryParse(parts[5], out rowNumber);
                    var costs = document.DeliveryDocumentDetails.Where(x => x.RowNumber == rowNumber);

                    foreach (var cost in costs)
                    {
                        cost.ProductCode = parts[8];
                        cost.ColorCode = parts[9];
                    }
                }
            }
        }

        /// <summary>
        /// One header per line. Lines with the same keys are not merged, and because the row
        /// readers take the first matching header, any later duplicate gets no rows.
        /// </summary>
        private List<DeliveryDocumentDto> CreateDeliveryDocumentsHeadersFromMVTESFile(string headersFilePath)
        {
            var documents = new List<DeliveryDocumentDto>();

            using (TextFieldParser parser = new TextFieldParser(headersFilePath))
            {
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 3, 4, 2, 3, 8, 8, 10, 10, 1, 1, 8, 2, 5, 1, 4, 5, 12, 1, 3, 10, 10, 10, 8, 10, 3, 4, 2, 3, 8, 10, 5, 5, 5, 12, 4, 8, 4, 4, 4, 4, 4, 12, 1, 13, 6, 4, 2, 8, 1, 3, 8, 4, 10, 5, 3, 1, 1, 8, 1, 4, 14, 10, 1, 10, 1, 10 };
                while (!parser.EndOfData)
                {
                    string[] parts = parser.ReadFields();
                    var document = new DeliveryDocumentDto();
                    document.DeliveryDocumentDetails = new List<DeliveryDocumentDetailDto>();
                    document.SourceStoreCode = parts[3];
                    document.DocumentNumber = parts[4];
                    // ParseExact throws on a malformed date. Nothing catches that here, so the
                    // whole delivery import ends in Run's catch.
                    document.DocumentDate = document.CreateTime = DateTime.ParseExact(parts[5], "yyyyMMdd", CultureInfo.InvariantCulture);
                    document.ExternalId = parts[4];
                    document.DestinationStoreCode = parts[0];
                    if (parts[6].Trim().Length > 0)
                    {
                        // Field 6 R01 gives TAD-R01. A blank field leaves the cause null, and
                        // GetValidDeliveryDocuments then skips the document.
                        document.CauseExternalId = "TAD-" + parts[6];
                    }
                    int packageCount = 0;
                    int.TryParse(parts[53], out packageCount);
                    document.PackageCount = packageCount;
                    decimal discount = 0;
                    decimal.TryParse(parts[30], out discount);
                    // Given in hundredths of a percent: 01500 gives 0.15.
                    document.Discount = discount / 100 / 100;
                    decimal totalDocumentQuantity = 0;
                    decimal.TryParse(parts[29], out totalDocumentQuantity);
                    // Given in thousandths: 0000012000 gives 12.
                    document.TotalDocumentQuantity = totalDocumentQuantity / 1000;
                    document.CarrierCode = parts[52];
                    documents.Add(document);
                }
            }

            return documents;
        }

        /// <summary>
        /// Each line gives a product code (field 1), an attribute kind (field 2) and a code (field
        /// 3). Each listed kind sets one property; other kinds and unknown products are ignored. A
        /// later line of the same kind for the same product overwrites an earlier one.
        /// </summary>
        private void SetProductAttributesFromFile(string filePath, List<CreateUpdateProductDto> apiProducts)
        {
            try
            {
                using TextFieldParser parser = new TextFieldParser(filePath);
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 3, 20, 2, -1 };

                fileLineNumber = 0;

                while (!parser.EndOfData)
                {
                    fileLineNumber++;
                    string[] fields = parser.ReadFields();
                    var apiProduct = apiProducts.Where(x => x.Code == fields[1]).FirstOrDefault();
                    if (apiProduct != null)
                    {
                        switch (fields[2])
                        {
                            case "01": apiProduct.SeasonCode = fields[3]; break;
                            case "03": apiProduct.ProducerLineCode = fields[3]; break;
                            case "04": apiProduct.SubfamilyCode = fields[3]; break;
                            case "05": apiProduct.ProductGroupCode = fields[3]; break;
                            case "06": apiProduct.ProductTypeCode = fields[3]; break;
                            case "07": apiProduct.ProductAttribute1Code = fields[3]; break;
                            case "09": apiProduct.ProductAttribute2Code = fields[3]; break;
                            case "10": apiProduct.ProductAttribute3Code = fields[3]; break;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(($"Error reading file line {fileLineNumber}."), ex);
                // Rethrown as a plain Exception carrying only the message. The original type and
                // stack appear only in the log here, and Run's catch logs the error again and ends
                // the import.
                throw new System.Exception(ex.Message);
            }
        }
        /// <summary>
        /// Drops products that have null Styles, a style with null Barcodes, or any empty barcode.
        /// One bad style is enough to drop the whole product. A product with several faults is
        /// queued more than once, so it is logged once per fault.
        /// </summary>
        private void RemoveProductsWithoutBarcode(List<CreateUpdateProductDto> apiProducts)
        {

            try
            {
                List<CreateUpdateProductDto> apiProductsToRemove = new List<CreateUpdateProductDto>();
                foreach (var apiProduct in apiProducts)
                {
                    if (apiProduct.Styles == null)
                    {
                        apiProductsToRemove.Add(apiProduct);
                        continue;
                    }
                    foreach (var style in apiProduct.Styles)
                    {
                        if (style.Barcodes == null)
                        {
                            apiProductsToRemove.Add(apiProduct);
                            continue;
                        }
                        foreach (var barcode in style.Barcodes)
                        {
                            if (String.IsNullOrEmpty(barcode.Barcode))
                                apiProductsToRemove.Add(apiProduct);
                        }
                    }
                }

                foreach (var apiProduct in apiProductsToRemove)
                {
                    apiProducts.Remove(apiProduct);
                    LogHelper.LogError($"Warning! The product {apiProduct.Code} does not have a barcode and will not be imported! ");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(ex);
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the first non-zero V line per product, in price list B2C, converted from
        /// hundredths: 000000012990 gives 129.90. Once a product is priced, its later lines are
        /// skipped; a non-V or zero line does not count, so a later V line for that product can
        /// still set its price.
        /// </summary>
        private List<CreateOrUpdatePriceDto> CreatePricesFromFile(string filePath)
        {
            try
            {
                List<CreateOrUpdatePriceDto> apiProductPrices = new List<CreateOrUpdatePriceDto>();
                if (!System.IO.File.Exists(filePath))
                {
                    LogHelper.LogInfo("Prices file is missing. Skipped loading prices.");
                    return apiProductPrices;
                }
                using TextFieldParser parser = new TextFieldParser(filePath);
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 3, 20, 8, 10, 5, 1, 4, 3, 8, 2, 12, -1 };

                fileLineNumber = 0;

                while (!parser.EndOfData)
                {
                    fileLineNumber++;
                    string[] fields = parser.ReadFields();
                    if (apiProductPrices.Where(x => x.ProductCode == fields[1]).Count() == 0)
                    {
                        decimal price = 0;
                        decimal.TryParse(fields[10], out price);
                        if (fields[5] == "V" && price != 0)
                        {
                            var apiProductPrice = new CreateOrUpdatePriceDto
                            {
                                ProductCode = fields[1],
                                PriceListCode = "B2C",
                                UnitPrice = price / 100
                            };
                            apiProductPrices.Add(apiProductPrice);
                        }
                    }
                }
                return apiProductPrices;
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(($"Error reading file line {fileLineNumber}."), ex);
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// One colour per code (field 2). The first line of a code supplies the name, and later
        /// lines with that code are ignored. Every colour is saved with group code -.
        /// </summary>
        private List<ColorDto> CreateColorsFromFile(string filePath)
        {
            try
            {
                List<ColorDto> apiColors = new List<ColorDto>();

                using TextFieldParser parser = new TextFieldParser(filePath);
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 3, 20, 10, 30, -1 };

                fileLineNumber = 0;
                while (!parser.EndOfData)
                {
                    fileLineNumber++;
                    string[] fields = parser.ReadFields();
                    if (apiColors.Where(x => x.Code == fields[2]).Count() == 0)
                    {
                        var color = new ColorDto
                        {
                            Code = fields[2],
                            Name = fields[3],
                            ColorGrupCode = "-"
                        };
                        apiColors.Add(color);
                    }
                }

                return apiColors;
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(($"Error reading file line {fileLineNumber}."), ex);
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Each line adds a barcode (field 4) to the style of its product (field 1) for colour
        /// (field 2) and size (field 3). A barcode already seen is logged as a duplicate with both
        /// line numbers but still processed. A product code missing from the list throws, which
        /// stops the whole import before anything is saved.
        /// </summary>
        private void CreateStylesAndBarcodesFromFile(string barcodesFilePath, List<CreateUpdateProductDto> apiProducts)
        {
            Dictionary<string, int> barcodeList = new Dictionary<string, int>();
            try
            {
                using TextFieldParser barcodeParser = new TextFieldParser(barcodesFilePath);
                barcodeParser.TextFieldType = FieldType.FixedWidth;
                barcodeParser.FieldWidths = new int[] { 3, 20, 10, 5, -1 };

                fileLineNumber = 0;

                while (!barcodeParser.EndOfData)
                {
                    fileLineNumber++;
                    string[] fields = barcodeParser.ReadFields();
                    var productCode = fields[1];
                    var barcodeFromFile = fields[4];

                    if (barcodeList.ContainsKey(barcodeFromFile))
                    {
                        LogHelper.LogError($"The same barcode {barcodeFromFile} is associated to multiple SKU's (product/color/size). Lines {fileLineNumber} and {barcodeList[barcodeFromFile]}");
                    }
                    else
                    {
                        barcodeList.Add(barcodeFromFile, fileLineNumber);
                    }

                    var apiProduct = apiProducts.Where(x => x.Code == productCode).FirstOrDefault();
                    if (apiProduct == null)
                    {
                        throw new Exception("Product " + productCode + " not found in products list!");
                    }

                    var style = new StyleDto
                    {
                        ExternalId = $"{productCode}|{fields[2]}|{fields[3]}",
                        SizeName = fields[3],
                        ColorCode = fields[2],
                    };

                    // TextFieldParser trims fields, so a blank colour field reads as an empty
                    // string.
                    if (style.ColorCode == "")
                    {
                        style.ColorCode = "000";
                    }

                    if (style.Barcodes == null)
                    {
                        style.Barcodes = new List<StyleBarcodeDto>();
                    }
                    if (style.Barcodes.FirstOrDefault(x => x.Barcode == fields[4]) == null)
                    {
                        // The first barcode of a new style is the default one. Barcodes added
                        // later to an existing style are not.
                        style.Barcodes.Add(new StyleBarcodeDto { Barcode = fields[4], IsDefault = true });
                    }

                    if (apiProduct.Styles == null)
                    {
                        apiProduct.Styles = new List<StyleDto>();
                    }
                    // Styles are unique per size and colour. Barcodes from later lines for the
                    // same SKU are added to the existing style.
                    var existingStyle = apiProduct.Styles.FirstOrDefault(x => x.SizeName == style.SizeName && x.ColorCode == style.ColorCode);
                    if (existingStyle == null)
                    {
                        apiProduct.Styles.Add(style);
                    }
                    else if (existingStyle.Barcodes.FirstOrDefault(x => x.Barcode == fields[4]) == null)
                    {
                        existingStyle.Barcodes.Add(new StyleBarcodeDto { Barcode = fields[4], IsDefault = false });
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(($"Error reading file line {fileLineNumber}. {ex.Message}"));
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// A later line with the same code replaces the earlier product, and the replacement goes
        /// to the end of the list.
        /// </summary>
        private List<CreateUpdateProductDto> CreateProductsFromFile(string filePath)
        {
            try
            {
                List<CreateUpdateProductDto> apiProducts = new List<CreateUpdateProductDto>();
                using TextFieldParser parser = new TextFieldParser(filePath);
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 3, 20, 50, 20, 50, 3, 10, 10, 60, 1, 1, 7, 1, 50, 4, -1 };

                fileLineNumber = 0;

                while (!parser.EndOfData)
                {
                    fileLineNumber++;
                    string[] fields = parser.ReadFields();
                    var apiProduct = CreateProductFromFileRow(fields);

                    var apiProductAlreadyExists = apiProducts.FirstOrDefault(x => x.Code == apiProduct.Code);
                    if (apiProductAlreadyExists != null)
                    {
                        apiProducts.Remove(apiProductAlreadyExists);
                    }

                    apiProducts.Add(apiProduct);
                }

                return apiProducts;
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(($"Error reading file line {fileLineNumber}."), ex);
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Code and ExternalId are both the trimmed product code. The other fields are taken by
        /// position: 2 name, 3 supplier code, 7 size class, 8 composition, 14 unit of measure.
        /// </summary>
        private CreateUpdateProductDto CreateProductFromFileRow(string[] fields)
        {
            return new CreateUpdateProductDto
            {
                Code = fields[1],
                ExternalId = fields[1],
                Name = fields[2],
                SupplierProductCodeCode = fields[3],
                SizeClassCode = fields[7],
                UnitOfMeasureCode = fields[14],
                CompositionCode = fields[8]
            };
        }

        /// <summary>
        /// Each line is a 2-character kind followed by a 10-character code and a name. Lines whose
        /// rest, trimmed, is shorter than 10 characters are skipped. The factory chooses the DTO
        /// type from the kind. A producer line is attached to the producer whose code equals its
        /// first character, so that producer must appear earlier in the file; otherwise producer is
        /// null and the NullReferenceException is logged with the line number.
        /// </summary>
        private List<IProductAttribute> CreateProductAttributesFromFile(string path)
        {
            try
            {
                using TextFieldParser parser = new TextFieldParser(path);
                parser.TextFieldType = FieldType.FixedWidth;
                parser.FieldWidths = new int[] { 2, -1 };

                fileLineNumber = 0;
                var list = new List<IProductAttribute>();
                while (!parser.EndOfData)
                {
                    fileLineNumber++;
                    string[] fields = parser.ReadFields();
                    var externalCode = fields[1].Trim();
                    if (externalCode.Length >= 10)
                    {
                        var tipo = fields[0];
                        var productAttribute = ProductAttributeFactory.CreateProductAttribute(tipo);
                        // Rest A12       Summer line gives ExternalId A12 and Name Summer line.
                        productAttribute.ExternalId = externalCode.Substring(0, 10).Trim();
                        productAttribute.Name = externalCode.Substring(10).Trim();

                        if (productAttribute is ProducerLineDto)
                        {
                            var producer = list.Where(x => x is ProducerDto).FirstOrDefault(x => x.ExternalId == productAttribute.ExternalId.Substring(0, 1)) as ProducerDto;
                            if (producer.ProducerLines == null)
                            {
                                producer.ProducerLines = new List<ProducerLineDto>();
                            }
                            producer.ProducerLines.Add(productAttribute as ProducerLineDto);
                        }
                        else
                        {
                            if (productAttribute is ProductSubfamilyDto)
                            {
                                (productAttribute as ProductSubfamilyDto).ExternalFamilyCode = "-";
                            }
                        }

                        // Producer lines are added to the flat list as well as to their producer.
                        list.Add(productAttribute);
                    }
                }

                return list;
            }
            catch (System.Exception ex)
            {
                LogHelper.LogError(($"Error reading file line {fileLineNumber}."), ex);
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// Sorts the attributes by DTO type, then saves producers (together with their lines),
        /// attributes 0 to 4, groups, types and subfamilies, in that order, awaiting each save
        /// before the next.
        /// </summary>
        public async Task SaveProductAttributesTodb(List<IProductAttribute> productAttributesList)
        {
            var productSeasons = new List<SeasonDto>();
            var productProducers = new List<ProducerDto>();
            var productSubfamilies = new List<ProductSubfamilyDto>();
            var productGroups = new List<ProductGroupDto>();
            var productTypes = new List<ProductTypeDto>();
            var productAttributes0 = new List<ProductAttribute0Dto>();
            var productAttributes1 = new List<ProductAttribute1Dto>();
            var productAttributes2 = new List<ProductAttribute2Dto>();
            var productAttributes3 = new List<ProductAttribute3Dto>();
            var productAttributes4 = new List<ProductAttribute4Dto>();
            var productAttributes5 = new List<ProductAttribute5Dto>();

            foreach (var productAttribute in productAttributesList)
            {
                if (productAttribute is SeasonDto) productSeasons.Add(productAttribute as SeasonDto);
                if (productAttribute is ProducerDto) productProducers.Add(productAttribute as ProducerDto);
                if (productAttribute is ProductSubfamilyDto) productSubfamilies.Add(productAttribute as ProductSubfamilyDto);
                if (productAttribute is ProductGroupDto) productGroups.Add(productAttribute as ProductGroupDto);
                if (productAttribute is ProductTypeDto) productTypes.Add(productAttribute as ProductTypeDto);
                if (productAttribute is ProductAttribute0Dto) productAttributes0.Add(productAttribute as ProductAttribute0Dto);
                if (productAttribute is ProductAttribute1Dto) productAttributes1.Add(productAttribute as ProductAttribute1Dto);
                if (productAttribute is ProductAttribute2Dto) productAttributes2.Add(productAttribute as ProductAttribute2Dto);
                if (productAttribute is ProductAttribute3Dto) productAttributes3.Add(productAttribute as ProductAttribute3Dto);
                if (productAttribute is ProductAttribute4Dto) productAttributes4.Add(productAttribute as ProductAttribute4Dto);
                if (productAttribute is ProductAttribute5Dto) productAttributes5.Add(productAttribute as ProductAttribute5Dto);
            }

            // Producers are saved in one list call. The other kinds are saved one item at a time.
            await new ProducerService(unitOfWork).CreateUpdateListAsync(productProducers);

            var productAttribute0Service = new ProductAttribute0Service(unitOfWork);
            foreach (var apipa in productAttributes0)
            {
                await productAttribute0Service.CreateUpdateAsync(apipa);
            }

            var productAttribute1Service = new ProductAttribute1Service(unitOfWork);
            foreach (var apipa in productAttributes1)
            {
                await productAttribute1Service.CreateUpdateAsync(apipa);
            }

            var productAttribute2Service = new ProductAttribute2Service(unitOfWork);
            foreach (var apipa in productAttributes2)
            {
                await productAttribute2Service.CreateUpdateAsync(apipa);
            }

            var productAttribute3Service = new ProductAttribute3Service(unitOfWork);
            foreach (var apipa in productAttributes3)
            {
                await productAttribute3Service.CreateUpdateAsync(apipa);
            }

            var productAttribute4Service = new ProductAttribute4Service(unitOfWork);
            foreach (var apipa in productAttributes4)
            {
                await productAttribute4Service.CreateUpdateAsync(apipa);
            }

            var productGroupService = new ProductGroupService(unitOfWork);
            foreach (var apipg in productGroups)
            {
                await productGroupService.CreateUpdateAsync(apipg);
            }

            var productTypeService = new ProductTypeService(unitOfWork);
            foreach (var apipt in productTypes)
            {
                await productTypeService.CreateUpdateAsync(apipt);
            }

            // Subfamilies are saved last, in one call, each carrying the family code - set when it
            // was read.
            await new ProductFamilyAndSubFamilyService(unitOfWork).CreateOrUpdateProductSubfamilies(productSubfamilies);
        }
    }
}
