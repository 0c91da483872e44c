using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using CyreFen.ConnectorsServices;
using DevExpress.Xpo;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using ZalleVel.MELRATRA;

namespace CyreFen.Connectors
{
    /// <summary>
    /// Common base of the file and document connectors. It holds the folders they write to and
    /// read from, the list of open stores and the helpers their exports share.
    /// </summary>
    public class BravadorConnector : IposConnector
    {
        public enum EmailOperations
        {
            Alert
        }

        /// <summary>
        /// A CSV file written by CreateCsv; Signature is the SHA-256 of its content, in hex.
        /// </summary>
        public class CsvExportResult
        {
            public string FilePath { get; set; }
            public string Signature { get; set; }
        }

        protected string _exportFilePath;
        protected string _saveExportFilePath;
        protected string _importFilePath;
        protected string _saveImportFilePath;
        protected string _saveOrdersImportFilePath;
        protected string _onDemandExportFilePath;
        protected string _onDemandConfigFilePath;
        /// <summary>
        /// Start date of an on-demand run. Null on scheduled runs.
        /// </summary>
        protected DateTime? _onDemandFrom;
        protected int _maxRowPerFile;
        protected string _storeCode;
        protected List<Stores> openedStores;

        /// <summary>
        /// Works on a new unit of work over XpoDefault.DataLayer, which must be set before.
        /// </summary>
        public BravadorConnector() : this(new UnitOfWork(), null)
        {
        }

        /// <summary>
        /// The folders and values are StoreSetup parameters whose attribute is the partner.
        /// </summary>
        public BravadorConnector(UnitOfWork unitOfWork, string partner) : base(unitOfWork, partner)
        {
            string attribute = partner ?? "";
            _exportFilePath = GetStoreSetupParameterValue("Connector_ExportFilePath", @"C:\EVLEDEX\IPOS\OUT", attribute);
            _saveExportFilePath = GetStoreSetupParameterValue("Connector_ExportSaveFilePath", @"C:\EVLEDEX\IPOS\OUT_SAVE", attribute);
            _importFilePath = GetStoreSetupParameterValue("Connector_ImportFilePath", @"C:\EVLEDEX\IPOS\IN", attribute);
            _saveImportFilePath = GetStoreSetupParameterValue("Connector_ImportSaveFilePath", @"C:\EVLEDEX\IPOS\IN_SAVE", attribute);
            _saveOrdersImportFilePath = GetStoreSetupParameterValue("Connector_OrdersImportSaveFilePath", @"C:\EVLEDEX\IPOS\IN_SAVE\ORDERS", attribute);
            _onDemandExportFilePath = GetStoreSetupParameterValue("Connector_OnDemandExportFilePath", @"C:\EVLEDEX\IPOS\ONDEMAND\OUT", attribute);
            _onDemandConfigFilePath = GetStoreSetupParameterValue("Connector_OnDemandConfigFilePath", @"C:\EVLEDEX\IPOS\ONDEMAND\CONFIG", attribute);
            _maxRowPerFile = Convert.ToInt32(GetStoreSetupParameterValue("Connector_MaxRowPerFile", "100000", attribute));
            _storeCode = GetStoreSetupParameterValue("Connector_StoreCode", "", attribute);

            // A store is open from its OpenDate until its CloseDate, when it has one.
            openedStores = unitOfWork.Query<Stores>()
                .Where(s => s.OpenDate <= DateTime.Now && (s.CloseDate == null || s.CloseDate > DateTime.Now))
                .ToList();
        }

        /// <summary>
        /// The connector's scheduled job. By default it is the export to headquarters.
        /// </summary>
        public virtual Task Run()
        {
            return ExportDataToHQ();
        }

        /// <summary>
        /// Connectors that export to headquarters override this; the base has nothing to export.
        /// </summary>
        public virtual Task ExportDataToHQ()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Store-day closes that carry no export mark of this type (marks are keyed by the close id).
        /// </summary>
        protected List<StoreDayCloses> GetStoreDayClosesNotExported(string exportType)
        {
            var exportedDocuments = unitOfWork.Query<ExportData>().Where(x => x.ExportType == exportType);

            return unitOfWork.Query<StoreDayCloses>()
                .Where(s => !exportedDocuments.Any(x => x.InternalKey == s.StoreDayCloseId.ToString()))
                .OrderBy(s => s.Day)
                .ToList();
        }

        /// <summary>
        /// Store-day closes from the on-demand start date up to today, marked or not.
        /// </summary>
        protected List<StoreDayCloses> GetStoreDayClosesBetweenDates()
        {
            DateTime from = (_onDemandFrom ?? DateTime.Today).Date;

            return unitOfWork.Query<StoreDayCloses>()
                .Where(s => s.Day >= from && s.Day <= DateTime.Now)
                .OrderBy(s => s.Day)
                .ToList();
        }

        protected string GetStoreGroup(int storeId)
        {
            return unitOfWork.GetObjectByKey<Stores>(storeId)?.StoreGroup;
        }

        /// <summary>
        /// The export rows carry the store's ExternalCode, so a store without one stops the export.
        /// </summary>
        protected void GuardStoreExternalCode(Stores store)
        {
            if (string.IsNullOrWhiteSpace(store?.ExternalCode))
                throw new Exception($"Store {store?.Code} has no ExternalCode");
        }

        protected Task<string> GetSapCommitente(int storeId)
        {
            return GetSapParameter(storeId, "SAP_Commitente");
        }

        /// <summary>
        /// The StoreSetup value of this store, or null when the store has none.
        /// </summary>
        protected async Task<string> GetSapParameter(int storeId, string parameterName)
        {
            var setting = await unitOfWork.Query<StoreSetup>()
                .FirstOrDefaultAsync(s => s.ParameterName == parameterName && s.StoreId != null && s.StoreId.StoreId == storeId);
            return setting?.ParameterValue;
        }

        /// <summary>
        /// Price of the product in the store's current B2C price list; null when the store has no
        /// current list or the product is not in it.
        /// </summary>
        protected decimal? GetProductB2CPrice(UnitOfWork uow, string productId, int storeId)
        {
            var b2cPriceList = IOManager.GetB2CPriceList(uow, storeId).Result;
            if (b2cPriceList == null)
                return null;

            return uow.Query<PriceListsDetails>()
                .FirstOrDefault(x => x.PriceListId.PriceListId == b2cPriceList.PriceListId.PriceListId && x.ProductId.ProductId == productId)?.Price;
        }

        /// <summary>
        /// StoreSetup values that belong to no store, by parameter name.
        /// </summary>
        protected Dictionary<string, string> GetGeneralSettings()
        {
            return unitOfWork.Query<StoreSetup>()
                .Where(s => s.StoreId == null)
                .ToList()
                .GroupBy(s => s.ParameterName)
                .ToDictionary(g => g.Key, g => g.First().ParameterValue);
        }

        /// <summary>
        /// The customer type of a store client typology (StoreSetup "CustomerType", attribute = the
        /// typology id); the id itself when none is set.
        /// </summary>
        protected string GetCustomerType(string storeClientTypologyId)
        {
            return GetStoreSetupParameterValue("CustomerType", storeClientTypologyId, storeClientTypologyId);
        }

        /// <summary>
        /// Runs a stored procedure on the SQL Server connection of the unit of work and maps each
        /// result row to T: constructor parameters and properties take the column of the same name
        /// (case and underscores ignored).
        /// </summary>
        protected async Task<List<T>> ExecuteProcedureAsync<T>(string storedProcedure, Dictionary<string, string> parameters)
        {
            var connection = (SqlConnection)unitOfWork.Connection;
            bool opened = connection.State != ConnectionState.Open;
            if (opened)
                await connection.OpenAsync();

            try
            {
                using var command = new SqlCommand(storedProcedure, connection) { CommandType = CommandType.StoredProcedure };
                foreach (var parameter in parameters)
                    command.Parameters.AddWithValue(parameter.Key, parameter.Value);

                static string Normalize(string name) => name.Replace("_", "").ToUpperInvariant();
                static object ConvertTo(object value, Type type)
                {
                    if (value == null)
                        return type.IsValueType ? Activator.CreateInstance(type) : null;
                    return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
                }

                var constructor = typeof(T).GetConstructors().OrderBy(c => c.GetParameters().Length).First();
                var properties = typeof(T).GetProperties().Where(p => p.CanWrite).ToDictionary(p => Normalize(p.Name));
                var rows = new List<T>();

                using var reader = await command.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                {
                    var columns = new Dictionary<string, object>();
                    for (int i = 0; i < reader.FieldCount; i++)
                        columns[Normalize(reader.GetName(i))] = reader.IsDBNull(i) ? null : reader.GetValue(i);

                    var arguments = constructor.GetParameters()
                        .Select(p => ConvertTo(columns.GetValueOrDefault(Normalize(p.Name)), p.ParameterType))
                        .ToArray();
                    var row = (T)constructor.Invoke(arguments);

                    foreach (var column in columns)
                    {
                        if (properties.TryGetValue(column.Key, out var property))
                            property.SetValue(row, ConvertTo(column.Value, property.PropertyType));
                    }
                    rows.Add(row);
                }
                return rows;
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        /// <summary>
        /// Writes the rows as CSV (format from the row's CsvHelper attributes, no quoting, ASCII)
        /// into the export and save folders, or into the on-demand folder. yearCustomFilePath, when
        /// positive, adds a subfolder of that name. Returns null when there is no row to write.
        /// </summary>
        protected async Task<CsvExportResult> CreateCsv<T>(List<T> rows, string filePath, DateTime? timestamp, string suffix, bool exportOnDemand, int yearCustomFilePath)
        {
            if (rows == null || rows.Count == 0)
                return null;

            var config = CsvConfiguration.FromAttributes<T>();
            config.ShouldQuote = (field) => false;

            string fileName = $"{filePath}{timestamp?.ToString("yyyyMMdd_HHmmss")}{suffix}";
            var folders = exportOnDemand ? new[] { _onDemandExportFilePath } : new[] { _exportFilePath, _saveExportFilePath };

            CsvExportResult result = null;
            foreach (var baseFolder in folders)
            {
                string folder = yearCustomFilePath > 0 ? Path.Combine(baseFolder, yearCustomFilePath.ToString()) : baseFolder;
                CheckDirExists(folder);
                string path = Path.Combine(folder, fileName);

                using (var writer = new StreamWriter(path, false, Encoding.ASCII))
                using (var csv = new CsvWriter(writer, config))
                {
                    await csv.WriteRecordsAsync(rows);
                }

                result ??= new CsvExportResult
                {
                    FilePath = path,
                    Signature = Convert.ToHexString(SHA256.HashData(await File.ReadAllBytesAsync(path)))
                };
            }
            return result;
        }

        /// <summary>
        /// Writes {fileName}_{yyyyMMdd}_{HH_mm_ssfff}.csv, like the exports' own CreateCsv.
        /// </summary>
        protected Task<CsvExportResult> CreateCsv<T>(List<T> rows, string fileName, bool onDemandFrom)
        {
            return CreateCsv(rows, $"{fileName}_{DateTime.Now:yyyyMMdd}_{DateTime.Now:HH_mm_ssfff}", null, ".csv", onDemandFrom, -1);
        }

        /// <summary>
        /// Moves the file into the folder, or copies it there when removeSource is false.
        /// </summary>
        protected void MoveProcessedFile(string destinationFolder, string filePath, bool removeSource)
        {
            if (removeSource)
            {
                MoveProcessedFile(filePath, destinationFolder);
                return;
            }

            CheckDirExists(destinationFolder);
            File.Copy(filePath, Path.Combine(destinationFolder, Path.GetFileName(filePath)), true);
        }

        /// <summary>
        /// Marks every movement as exported ("M13", keyed by the movement id).
        /// </summary>
        protected async Task MarkDocumentsAsExported(List<Movements> movements)
        {
            var documentServices = new DocumentServices(unitOfWork);
            foreach (var movement in movements)
            {
                await documentServices.MarkDocumentAsExported("M13", movement.StoreId.StoreId, movement.ReceiptId?.DocumentNumber.ToString(),
                    movement.MovementTime.Date, movement.MovementId.ToString());
            }
        }

        /// <summary>
        /// Writes the certification file {name}_{yyyyMMddHHmmss}.txt into the folder: the signature
        /// on the first line, then one certified document per line.
        /// </summary>
        protected async Task SetCertification(string certificationName, string signature, string folder, DateTime? certifyTime, List<string> documents)
        {
            folder = folder.Replace('\\', Path.DirectorySeparatorChar);
            CheckDirExists(folder);

            var lines = new List<string> { signature };
            lines.AddRange(documents ?? new List<string>());

            string fileName = $"{certificationName}_{certifyTime ?? DateTime.Now:yyyyMMddHHmmss}.txt";
            await File.WriteAllLinesAsync(Path.Combine(folder, fileName), lines);
        }

        /// <summary>
        /// Sends the message through the SMTP account of the alert mails, to the given recipients or
        /// else to the connector mailing list. Unlike SendAlertEmail, failures are thrown.
        /// </summary>
        protected async Task SendEmail(EmailOperations operation, string message, bool isHtml = false, List<string> recipients = null)
        {
            string smtpHost = GetStoreSetupParameterValue("Email", "smtp.gmail.com", "SmtpHost");
            int smtpPort = int.Parse(GetStoreSetupParameterValue("Email", "587", "SmtpPort"));
            string senderAddress = GetStoreSetupParameterValue("Email", "alerts@mail.example", "SmtpUser");
            string smtpPassword = GetStoreSetupParameterValue("Email", "<APP_PASSWORD>", "ConnectorAppPassword");
            recipients ??= GetStoreSetupParameterValue("Email", "", "ConnectorMailingList").Split(';').ToList();

            var mimeMessage = new MimeMessage();
            mimeMessage.From.Add(new MailboxAddress(senderAddress, senderAddress));
            foreach (var recipient in recipients.Where(r => !string.IsNullOrWhiteSpace(r)))
                mimeMessage.To.Add(MailboxAddress.Parse(recipient.Trim()));
            mimeMessage.Subject = $"{PartnerFullName} - {operation}";
            mimeMessage.Body = new TextPart(isHtml ? "html" : "plain") { Text = message };

            using var smtpClient = new SmtpClient();
            await smtpClient.ConnectAsync(smtpHost, smtpPort, SecureSocketOptions.StartTls);
            await smtpClient.AuthenticateAsync(senderAddress, smtpPassword);
            await smtpClient.SendAsync(mimeMessage);
            await smtpClient.DisconnectAsync(true);
        }

        /// <summary>
        /// The store's SAP code, as the export rows write it: ExternalCode, or the store code with
        /// the "_SAP_STORE_CODE" suffix when the store has none. Empty without a store.
        /// </summary>
        protected string MergeReceiptStoreCode(Stores store)
        {
            if (store == null)
                return "";
            return store.ExternalCode ?? $"{store.Code}_SAP_STORE_CODE";
        }
    }
}
