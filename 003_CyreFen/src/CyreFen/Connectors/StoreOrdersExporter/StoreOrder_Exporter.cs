using CsvHelper.Configuration;
using CsvHelper.Configuration.Attributes;
using CsvHelper;
using DevExpress.Xpo;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using SydaBex.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using ProductService = SydaBex.Services.ProductService;

namespace CyreFen.Connectors.StoreOrdersExporter
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(true)]
    public class B_LExportRow
    {
        // c number -  c number
        // One character for the internal code given by the customer. FUTURE USE
        // c number Constant = ITACM We identify the ‘Business Unit”  for whom the order has been placed.
        [Index(0)]
        public string BU { get { return "ITACM"; } }

        // c FUTURE USE
        // One number for the internal code given by the customer and sent to SAP/JDE.
        // The code refers to the BillTo.
        [Index(1)]
        public string Bill_To { get; set; }


        /// <summary>
        /// Filled per order from the store setup value read inside the export loop.
        /// </summary>
        [Index(2)]
        public string Ship_To { get; set; }


        /// <summary>
        /// Taken from the style's ExternalCode; the central system matches products on it.
        /// </summary>
        [Index(3)]
        public string SKU { get; set; }

        // c*	digits 0-9
        // The number of product shipped
        [Index(4)]
        public string Quantity { get; set; }

        // c Constant = STD The type of order sent for product shipments
        [Index(5)]
        public string Order_Group { get { return "STD"; } }

        // c mm/dd/yy The data of the event
        [Index(6)]
        [Format("MM/dd/yy")]
        public DateTime Request_Date { get { return DateTime.Now; } }

        //Optional PO number. The best is to send the BC
        [Index(7)]
        public string PO_Ref { get; set; }

        // c Tax_Type = VAT -> Export Constant = EXP
        // FUTURE USE Constant = DOM for domestic tax and = EXP for export. DOM Currently we always set DOM even for export as the application requires something.
        [Index(8)]
        public string Tax_Type { get { return "DOM"; } }

        // 3 Letters according to ISO 4217, the 3-letter
        // Indicates to EBS the currency type to be used for billing. This generally should match the currency in our distribution organization set-up
        [Index(9)]
        public string Currency { get; set; }

        // c constant = 1 FUTURE USE “1” Constant
        // (Future Use) SAP/JDE location code for the hub that will ship the order (only one in our case)
        [Index(10)]
        public string Ship_Location { get { return "1"; } }

        // c FUTURE USE “1” when populated make sure it references the correct value set for the Store that we defined here
        // (Future Use) Distribution Center within SAP/JDE that handles the bill. This has to match the setting in the Ship-To party
        [Index(11)]
        public string Bill_Location { get { return "1"; } }

        // c N/A
        // To be left blank (carrier is to be established by SAP/JDE according to the order information)
        [Index(12)]
        public string Carrier { get { return ""; } }

        // c N/A
        // To be left blank unless requested
        [Index(13)]
        public string Product_Notes { get { return ""; } }

        // c N/A
        // To be left blank, this will be taken from the setup
        [Index(14)]
        public string Payment_Terms { get { return ""; } }

        // c N/A
        // To be left blank (shipment method is to be established by SAP/JDE according to the order information)
        [Index(15)]
        public string Ship_Type { get { return ""; } }

        // c N/A
        // To be left blank unless requested
        [Index(16)]
        public string Patient_Reference { get; set; }
    }

    /// <summary>
    /// Builds store orders from received goods and writes pending store orders to a
    /// semicolon-delimited CSV with a header row, one line per order detail.
    /// </summary>
    public class Exporter : IposConnector
    {
        private string separator;
        private string _exportFilePath;
        private string _saveExportFilePath;

        private DateTime? _onDemandFrom;
        private DateTime? _onDemandTo;
        private string parameter_BillTo;
        private string parameter_ShipTo;


        private DevExpress.Xpo.UnitOfWork unitOfWork;
        private ProducerService producerService;
        private ProductService productService;
        private MovementService movementService;
        private List<Stores> openedStores;

        /// <summary>
        /// Not read by any member shown here.
        /// </summary>
        private System.Globalization.CultureInfo italian = new System.Globalization.CultureInfo("IT");

        public Exporter(DevExpress.Xpo.UnitOfWork unitOfWork, string partner, DateTime? From = null, DateTime? To = null) : base(unitOfWork, partner)
        {
            this.unitOfWork = unitOfWork;
            producerService = new ProducerService(unitOfWork);
            productService = new ProductService(unitOfWork, true, false);
            movementService = new MovementService(unitOfWork);
            _onDemandFrom = From;
            _onDemandTo = To;

            // An on-demand run with only a start date runs up to now.
            if (_onDemandFrom.HasValue && !_onDemandTo.HasValue)
            {
                _onDemandTo = DateTime.Now;
            }

            ReadDefaults();
        }

        /// <summary>
        /// Reads paths, separator and the BillTo value from store setup, falling back to the given
        /// defaults when a value is absent.
        /// </summary>
        private void ReadDefaults()
        {

            _exportFilePath = GetStoreSetupParameterValue("StoreOrdersExportFilePath", @"C:\EVLEDEX\StoreOrders\OUT", "");
            _saveExportFilePath = GetStoreSetupParameterValue("StoreOrdersExportSaveFilePath", @"C:\EVLEDEX\StoreOrders\OUT_SAVE", "");
            // The file writer takes its delimiter from the B_LExportRow attribute, not from this
            // value.
            separator = GetStoreSetupParameterValue("DradarenSAPCsvFileSeparator", @";", "");
            parameter_BillTo = GetStoreSetupParameterValue("BL", "Test", "BillTo");
        }

        public async Task CreateStoreOrderFromReceipts()
        {
            try
            {
                LogHelper.LogInfo($"Exporting movimenti");

               // Only receipts created after the last successful run are processed.
               DateTime timestamp = GetTimestamp(ApiEntity.ReceiptsOut);
               DateTime startRunTime = DateTime.Now;

                List<Receipts> storeOrders = await unitOfWork.Query<Receipts>().Where(x => x.CreateTime > timestamp).ToListAsync();

                foreach (var receipt in storeOrders)
                {
                        // One store order per receipt, created for the receipt's store.
                        var order = new StoreOrders(unitOfWork);
                        order.CreateStoreId = receipt.StoreId;

                        foreach (var movement in receipt.MovementsCollection)
                        {
                            // Only product lines 1, 2 and 3 are reordered; other movements are
                            // skipped.
                            var allowedProductLine = new List<int> { 1, 2, 3 };
                            if (!allowedProductLine.Contains(movement.StyleId.ProductId.ProducerLineId.ProducerLineId))
                                continue;

                            var detail = new StoreOrderDetails(unitOfWork);
                            detail.StyleId = movement.StyleId;
                            detail.OrderedQuantity = movement.Quantity;
                            order.StoreOrderDetailsCollection.Add(detail);
                        }

                        // A receipt with no qualifying movements would otherwise leave an empty
                        // order to commit.
                        if (order.StoreOrderDetailsCollection.Count() == 0)
                        {
                            order.Delete();
                        }
                }

                // Orders are committed in one batch, so a failure on any receipt saves none of
                // them.
                unitOfWork.CommitChanges();

                // Set after commit with the time taken before the query, so receipts created while
                // this run was working are picked up next time.
                SetTimestamp(ApiEntity.ReceiptsOut, startRunTime);

            }
            catch (Exception ex)
            {
                var error = "Error exporting E060_Movimenti: " + ex;
                LogHelper.LogError(error);

                // Scheduled runs alert by email on failure; on-demand runs only log.
                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, error, true);
                }
            }
        }

        /// <summary>
        /// Logs only; no orders are created.
        /// </summary>
        public async Task CreateStoreOrderFromReorderPoints()
        {
            try
            {
                LogHelper.LogInfo($"Exporting movimenti");
            }
            catch (Exception ex)
            {
                var error = "Error exporting E060_Movimenti: " + ex;
                LogHelper.LogError(error);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, error, true);
                }
            }
        }

        /// <summary>
        /// Writes every store order created after the timestamp (or the on-demand start) as CSV
        /// lines, then moves the timestamp forward for scheduled runs.
        /// </summary>
        public async Task ExportStoreOrders()
        {
            try
            {
                LogHelper.LogInfo($"Exporting movimenti");
                DocumentServices documentServices = new DocumentServices(unitOfWork);

                List<B_LExportRow> exportRows = new List<B_LExportRow>();

                // check if the directories exist or create them
                CheckDirExists(_exportFilePath);
                // Created here although nothing below writes into it.
                CheckDirExists(_saveExportFilePath);

                // FROM and TO date for storesOrders/movements: when ondemand otherwise timestamp
                List<StoreOrders> storeOrders = new List<StoreOrders>();
                // Captured before the query so orders created while exporting fall after the next
                // timestamp and are exported next run.
                DateTime startExportTime = DateTime.Now;

                bool onDemand = _onDemandFrom.HasValue;
                DateTime timestamp;

                if (!onDemand)
                {
                    timestamp = GetTimestamp(ApiEntity.StoresOut);
                }
                else
                {
                    // On-demand runs use the given start; the end date is applied to the
                    // query below.
                    timestamp = _onDemandFrom.Value;
                }

                // Strictly greater, so an order created exactly at the timestamp is not exported.
                IQueryable<StoreOrders> query = unitOfWork.Query<StoreOrders>().Where(x => x.CreateTime > timestamp);
                if (onDemand && _onDemandTo.HasValue)
                {
                    DateTime endDate = _onDemandTo.Value;
                    query = query.Where(x => x.CreateTime <= endDate);
                }
                storeOrders = await query.ToListAsync();

                // Currency always comes from store 1's company country; if store 1 is missing this
                // throws and the run fails into the catch.
                var currencyCode = (await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.StoreId == 1)).CompanyId.CountryId.CurrencyId.CurrencyId;


                foreach (var storeOrder in storeOrders)
                {
                    // Read per order but with the same arguments each time, so every line gets the
                    // same ShipTo.
                    parameter_ShipTo = GetStoreSetupParameterValue("BL", "Test", "ShipTo");
                    foreach (var detail in storeOrder.StoreOrderDetailsCollection)
                    {

                        var row = new B_LExportRow()
                        {
                            Bill_To = parameter_BillTo,
                            Ship_To = parameter_ShipTo,
                            SKU = detail.StyleId.ExternalCode,
                            Quantity = detail.OrderedQuantity.ToString(),
                            Currency = currencyCode,
                            Patient_Reference = storeOrder.Notes

                        };

                        exportRows.Add(row);
                    }
                }

                if (!exportRows.Any())
                    return;

                string fileName = "StoreOrder";

                var csvConf = CsvConfiguration.FromAttributes<B_LExportRow>();
                // Quoting is off, so a semicolon or line break in Notes or any other field would
                // split the line.
                csvConf.ShouldQuote = field => false;

                string day = DateTime.Now.ToString("yyyyMMdd");
                // Milliseconds in the name keep two runs in the same second from overwriting each
                // other, e.g. StoreOrder_20240105_14_03_22123.csv.
                string time = DateTime.Now.ToString("HH_mm_ssfff");
                var fileNameEtaDate = $"{fileName}_{day}_{time}.csv";
                // ASCII encoding turns characters outside 7-bit range, such as accented letters in
                // Notes, into question marks.
                using (var writer = new StreamWriter(Path.Combine(_exportFilePath, fileNameEtaDate), false, Encoding.ASCII))
                using (var csv = new CsvWriter(writer, csvConf, false))
                {
                    await csv.WriteRecordsAsync<B_LExportRow>(exportRows);
                }
                // On-demand runs never move the timestamp, so scheduled exports are unaffected by
                // them.
                if (!onDemand)
                {
                    // Advanced only after the file is written, so a failed write leaves those
                    // orders for the next run.
                    SetTimestamp(ApiEntity.StoresOut, startExportTime);

                }
                LogHelper.LogInfo($"Done exporting {fileName}");
            }
            catch (Exception ex)
            {
                var error = "Error exporting E060_Movimenti: " + ex;
                LogHelper.LogError(error);

                if (!_onDemandFrom.HasValue)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, error, true);
                }
            }
        }



    }
}
