/*
 * Imports click-and-collect orders from semicolon-separated CSV files and exports the status
 * actions of those orders to a CSV file. Run picks the operation. On import, each CSV file in the
 * import folder becomes one OrderDto through CreateOrdersFromFile and is saved through
 * OrderService on the shared unit of work; then every file in the folder moves to a DONE
 * subfolder. On export, ExportOrderStatus writes the order actions not yet recorded as exported,
 * then records each one so later runs skip it. Errors are logged, not passed to the caller.
 */
using DevExpress.Xpo;
using CyreFen.Connectors;
using CyreFen.ConnectorsServices;
using CyreFen.Connectors.Dradaren.Models;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using SydaBex.Services;
using CsvHelper;
using System.Globalization;

namespace CyreFen
{
    /// <summary>
    /// Uses the unitOfWork and GetStoreSetupParameterValue that it gets from IposConnector; one
    /// instance can serve both operations.
    /// </summary>
    internal class ClickAndCollectIOManager : IposConnector
    {
        /// <summary>
        /// SapImportDir and SapExportDir are set once in the constructor and read by Run and
        /// ExportOrderStatus.
        /// </summary>
        private int fileLineNumber; private string SapImportDir; private string SapExportDir;
        private string SAPClientCode; private string SAPTestParameter;
        private string saveImportFilePath;
        /// <summary>
        /// Both folders are read from the store setup parameters when the instance is built, so
        /// changes to those parameters later are not seen by this instance.
        /// </summary>
        public ClickAndCollectIOManager(UnitOfWork unitOfWork, string partner) : base(unitOfWork, partner)
        {
            SapImportDir = GetStoreSetupParameterValue("Connector_ClickAndCollectImportFilePath", @"C:\EVLEDEX\Dradaren\ImportOrders\");
            SapExportDir = GetStoreSetupParameterValue("Connector_ClickAndCollectExportFilePath", @"C:\EVLEDEX\Dradaren\ExportOrders\");
        }

        public async Task Run(string operationType)
        {
            try
            {
                // Any other operation name throws in the default arm, and the outer catch only
                // logs it, so the returned task still completes normally.
                switch (operationType)
                {
                    case "IMPORT-CCORDERS":
                        string[] files;
                        // Only .csv files directly in the import folder are read. If the folder is
                        // missing, GetFiles throws, the outer catch logs it, and no file is moved.
                        files = Directory.GetFiles(SapImportDir, "*.csv");

                        LogHelper.LogInfo("Start importing CSV files!");

                        var orders = new List<OrderDto>(); // Lista per raccogliere tutti gli ordini
                        foreach (var file in files)
                        {
                            LogHelper.LogInfo("Start reading document rows file!");
                            //Create order dto
                            var order = CreateOrdersFromFile(file);
                            // A file that failed to build (logged) is left out; it still moves to DONE below.
                            if (order == null) continue;
                            // Aggiungi l'ordine alla lista
                            orders.Add(order);

                            // Save the order. A file whose order fails to save is logged and, like the
                            // others, moves to DONE below, so no saved order is imported a second time.
                            LogHelper.LogInfo("Start save Orders!");
                            // A new OrderService is made for each file, but all of them share the
                            // same unit of work, which is why a failed save must be rolled back
                            // before the next file.
                            var orderService = new OrderService(unitOfWork);
                            try
                            {
                                await orderService.CreateUpdateAsync(order);
                            }
                            catch (Exception ex)
                            {
                                LogHelper.LogError(ex);
                                // Discards what the failed order left unsaved, which the next order's commit would save.
                                unitOfWork.ReloadChangedObjects();
                            }
                        }

                        LogHelper.LogInfo("Start moving files to Done!");
                        // This moves every file in the import folder, not only the CSV files read
                        // above, including files whose order failed to build or save.
                        MoveFilesToDoneDir(SapImportDir);
                        break;
                    case "EXPORT-CCORDERS":
                        LogHelper.LogInfo("Start exporting OrderStatus!");
                        await ExportOrderStatus();
                        break;
                    default:
                        throw new Exception("Operation Type not defined: '" + operationType + "'. Make sure the second argument is a valid operation name.");
                }
            }
            catch (Exception ex) { LogHelper.LogError(ex); }

        }

        private OrderDto CreateOrdersFromFile(string filePath)
        {
            try
            {
                // A file yields at most one order. The first CCAC1 row creates it, and every later
                // row adds to that same order whatever its external code, store or contact.
                OrderDto order = null;

                using (var reader = new StreamReader(filePath))
                using (var csv = new CsvHelper.CsvReader(reader,
                    new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
                    {
                        Delimiter = ";",
                        HasHeaderRecord = false,
                        TrimOptions = CsvHelper.Configuration.TrimOptions.Trim
                    }))
                {

                    while (csv.Read())
                    {
                        var recordType = csv.GetField(0);
                        string externalCode = csv.GetField(1);
                        // An unparsable date falls back to the current time, and an unparsable
                        // contact id becomes null.
                        DateTime date = DateTime.TryParseExact(csv.GetField(2), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate) ? parsedDate : DateTime.Now;
                        Guid? contactId = Guid.TryParse(csv.GetField(3), out var contactGuidId) ? contactGuidId : null;
                        string storeCode = csv.GetField(4);
                        string productCode = csv.GetField(5);
                        // Quantity and price parse with the invariant culture (dot decimals), as
                        // the reader does, and become 0 when unparsable, so a bad number yields a
                        // zero-value line instead of an error.
                        decimal quantity = decimal.TryParse(csv.GetField(6), NumberStyles.Number, CultureInfo.InvariantCulture, out var qty) ? qty : 0;
                        decimal unitPrice = decimal.TryParse(csv.GetField(7), NumberStyles.Number, CultureInfo.InvariantCulture, out var price) ? price : 0;
                        string note = csv.GetField(8);

                        // New progressive order number
                        int result = GetNextOrderNumberAsync();

                        // Initialize order
                        var entities = unitOfWork.Query<Orders>().
                            Where(o => o.ExternalCode == externalCode && o.CreateStoreId.Code == storeCode
                            && o.CreateContactId.ContactId == (contactId ?? Guid.Empty) && o.OrderDetailsCollection.Any(d => d.ProductCode == productCode)).FirstOrDefault();

                        switch (recordType)
                        {
                            case "CCAC1":  // Header line
                                if (order == null)
                                {
                                    // OrderNumber is one below the negated progressive. If the
                                    // counter returns 5, result is -5 and OrderNumber is -6. The
                                    // counter is advanced for every row read, but only the value
                                    // from the first CCAC1 row is stored.
                                    order = new OrderDto
                                    {
                                        OrderId = Guid.NewGuid(),
                                        CreateTime = date,
                                        CreateStoreCode = storeCode,
                                        InvoiceContactId = contactId,
                                        OrderNumber = result - 1, //Negative number for HEADQUARTERS ORDERS
                                        SaleState = (int)OrderSaleState.Validated,
                                        NetValueVatIncluded = 0,
                                        Name = "ClickAndCollect",
                                        FulfillmentsDto = null,
                                        ExternalId = externalCode,
                                        Notes = note,
                                        ActionType = "VLD",
                                    };
                                    // The order gets exactly one payment, and its Amount follows
                                    // the running total of the CCAC1 rows.
                                    var orderPayment = new PaymentDTO(); order.OrderPaymentsDto.Add(orderPayment);
                                }

                                // Add order details
                                var detail = new OrderDetailDTO
                                {
                                    ProductCode = productCode,
                                    Quantity = quantity,
                                    NetRowValueVatIncluded = unitPrice * quantity,
                                    ApprovedQuantity = 0,
                                    RowNumber = (short)(order.OrderDetailsDto.Count + 1),
                                };
                                // RowNumber is taken from the count before adding, so rows are
                                // numbered 1, 2, 3 in file order.
                                order.OrderDetailsDto.Add(detail);
                                // For example, quantity 2 at unit price 3.50 adds 7.00 to the
                                // order total, and the loop below adds the same 7.00 to the
                                // payment.
                                if (order.NetValueVatIncluded != null) order.NetValueVatIncluded = order.NetValueVatIncluded + (unitPrice * quantity);

                                // Update the order payment amount
                                foreach (var payment in order.OrderPaymentsDto)
                                {
                                    payment.Amount += unitPrice * quantity;
                                }
                                break;
                            case "BLAC1": //Delivery line
                                // A BLAC1 row needs an earlier CCAC1 row in the same file.
                                // Otherwise the exception makes the whole file return null, though
                                // the file still moves to DONE.
                                if (order == null)
                                {
                                    throw new Exception("The order for delivery BLAC1 was not found: " + storeCode + " and " + contactId);
                                }
                                else
                                {
                                    // Find the corresponding order detail for this delivery
                                    var orderDetail = order.OrderDetailsDto.FirstOrDefault(d => d.ProductCode == productCode);

                                    // A delivery for a product that was not ordered adds a row
                                    // with quantity 0. Its value is not added to the order total
                                    // or to the payment.
                                    if (orderDetail == null)
                                    {
                                        // If the product is not in the current order, add the relevant information.
                                        orderDetail = new OrderDetailDTO
                                        {
                                            ProductCode = productCode,
                                            Quantity = 0, // Reset quantity
                                            NetRowValueVatIncluded = unitPrice * quantity,
                                            ApprovedQuantity = 0,
                                            RowNumber = (short)(order.OrderDetailsDto.Count + 1),
                                        };
                                        order.OrderDetailsDto.Add(orderDetail);
                                    }

                                    // Several BLAC1 rows for one product add up; deliveries of 1
                                    // and 2 give ApprovedQuantity 3.
                                    orderDetail.ApprovedQuantity += quantity;

                                    var despatchAction = new OrderActionDTO
                                    {
                                        ActionType = "SPE",
                                        CreateTime = DateTime.Now
                                    };
                                    // Each BLAC1 row appends its own SPE action and sets the order
                                    // to SentFromMainStore. Later CCAC1 rows do not set the state
                                    // back.
                                    order.OrderActionsDTO.Add(despatchAction);
                                    order.SaleState = (int)OrderSaleState.SentFromMainStore;
                                    order.ActionType = "SPE";
                                }
                                break;
                            default:
                                // Rows with an unknown type are skipped, and reading continues
                                // with the next row.
                                LogHelper.LogError("Unknown record type: " + recordType + " in file " + filePath);
                                break;
                        }
                    }

                    // This throws for a file with no CCAC1 row, such as an empty file or one
                    // holding only unknown rows.
                    if (order == null)
                    {
                        throw new Exception("File " + filePath + " doesn't contain a valid CCAC1 or BLAC1");
                    }

                    return order;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading or building gives null, and Run skips saving that
                // file.
                LogHelper.LogError(ex);
                return null;
            }
        }

        /// <summary>
        /// Negates the next value of the Orders progressive for the current year, so these order
        /// numbers are negative. The counter is incremented on every call.
        /// </summary>
        private int GetNextOrderNumberAsync()
        {
            var orderService = new OrderService(unitOfWork);
            return orderService.GetNextProgressiveAndIncrement("Orders", DateTime.Now.Year, 0, 0) * -1;
        }

        public async Task ExportOrderStatus()
        {
            try
            {
                CheckDirExists(SapExportDir);

                var salesMovements = new List<InventarioExportRow> { };

                var documentServices = new DocumentServices(unitOfWork);

                // Holds the keys already exported for this type. It is used as a subquery below,
                // not read on its own.
                var exportedDocumentsQuery = unitOfWork.Query<ExportData>().Where(x => x.ExportType == "C&C");

                // Selects actions of orders named ClickAndCollect that have a modify time and
                // whose action id, as text, is not an InternalKey of an exported record. The mark
                // written below uses that same text, which closes the loop.
                var orderActions = await unitOfWork.Query<OrderActions>()
                    .Where(oa => oa.OrderId.Name == "ClickAndCollect" && oa.OrderId.ModifyTime != null &&
                                !(exportedDocumentsQuery.Any(x => x.InternalKey == oa.OrderActionId.ToString())))
                    .ToListAsync();

                // When nothing is pending, no file is created.
                if (orderActions.Any())
                {

                    var orderStatuses = orderActions.Select(o => new EShopOrderStatus(o)).ToList();

                    // The timestamp runs down to milliseconds, so two exports in the same minute
                    // get different file names.
                    string fileName = @$"ESHOP_DAILY_ORDERSTATUS_{DateTime.Now.ToString("yyyyMMdd_HHmm_ssfff")}.csv";
                    string filePath = Path.Combine(SapExportDir, fileName);

                    using (var writer = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
                    using (var csv = new CsvHelper.CsvWriter(writer,
                        new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
                        {
                            Delimiter = ";",
                            HasHeaderRecord = false
                        }))
                    {

                        // Records are written before any are marked. If marking fails partway, the
                        // actions already in the file but not yet marked are exported again on the
                        // next run.
                        await csv.WriteRecordsAsync(orderStatuses);

                        foreach (var record in orderActions)
                        {
                            // An order without a store passes a null store code.
                            await documentServices.MarkDocumentAsExported("C&C", record.OrderId.CreateStoreId?.Code, record.OrderId.ExternalCode.ToString(),
                                                    record.OrderId.CreateTime, record.OrderActionId.ToString(), null);
                        }

                        LogHelper.LogInfo($"Exported {orderStatuses.Count} orders to {filePath}");
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        private void CheckDirExists(string dir)
        {
            try
            {
                //If dir doesn't exist, create it
                if (!Directory.Exists(dir))
                {
                    // A failure here is only logged, and the file write that follows then fails
                    // and is logged by ExportOrderStatus.
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        private static void MoveFilesToDoneDir(string importFilePathSAP)
        {
            try
            {
                // DONE is created inside the import folder. GetFiles lists files only, so DONE
                // itself is never moved.
                string doneDirectory = Path.Combine(importFilePathSAP, "DONE");

                // Crea la directory DONE se non esiste già
                if (!Directory.Exists(doneDirectory))
                {
                    Directory.CreateDirectory(doneDirectory);
                }

                if (Directory.Exists(importFilePathSAP))  // Controlla se la directory esiste
                {
                    // Ottiene la lista dei file nella directory
                    string[] files = Directory.GetFiles(importFilePathSAP);

                    // Sposta tutti i file nella directory DONE
                    foreach (string file in files)
                    {
                        string filename = Path.GetFileName(file);
                        string sourceFile = Path.Combine(importFilePathSAP, filename);
                        // Files are prefixed with the current time in the form yyyyMMdd_HHmmss. If
                        // a file with that name is already in DONE, File.Move throws, and the
                        // catch leaves the remaining files in place.
                        string destinationFile = Path.Combine(doneDirectory, DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + filename);

                        File.Move(sourceFile, destinationFile);  // Sposta il file
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        #region GetOrderStatusName
        internal static string? GetOrderStatusName(OrderSaleState saleState)
        {
            // Maps the five listed states to their export labels. Any other value throws
            // SwitchExpressionException, even though the return type allows null.
            return saleState switch
            {
                OrderSaleState.Validated => "VALIDATED",
                OrderSaleState.SentFromMainStore => "SENT FROM HEADQUARTERS",
                OrderSaleState.AvailableInStore => "AVAILABLE IN STORE",
                OrderSaleState.AcceptedByCustomer => "ACCEPTED BY CUSTOMER",
                OrderSaleState.Cancelled => "CANCELLED"
            };
        }
        #endregion
    }

}
