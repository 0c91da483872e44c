/*
 * Shared base logic for a connector that exchanges data with a partner system, working through one
 * XPO UnitOfWork. Key-pair records in ExportData link internal and external identifiers.
 * IntegrationTimestamps rows, keyed by Partner and entity name, record each entity's last sync
 * point and the last time each alert email was sent. StoreSetup rows supply configuration and
 * persist the IsSuccessfullyExported flag. Around that flag sits an alert cycle: export failures
 * send an error email, and recovery sends one more email once the queue drains. Image files from
 * an input folder are resized, saved per product and moved to a save folder, and files that stay
 * behind trigger an import alert.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.GS1;
using SydaBex.Services;
using SydaBex.Services.M2M;
using MailKit.Net.Smtp;
using MimeKit;
using System.Data;
using CyreFen.ConnectorsServices;
using System.Net.Http.Json;

namespace CyreFen.Connectors
{
    /// <summary>
    /// Holds the UnitOfWork and Partner that every lookup, mapping and setting in this class is
    /// scoped to.
    /// </summary>
    public class IposConnector
    {

        /// <summary>
        /// Members are stored by name, not by number: GetTimestamp and SetTimestamp key
        /// IntegrationTimestamps on entity.ToString(), and MapKeys builds export types like
        /// "Partner-Products". Renaming a member therefore orphans rows already written under the
        /// old name.
        /// </summary>
        public enum ApiEntity
        {
            Products = 0,
            Families = 1,
            Subfamilies = 2,
            Sizes = 3,
            Colors = 4,
            CustomersIn = 5,
            CustomersOut = 6,
            Vats = 7,
            Stores = 8,
            MoneyMovementsOut = 9,
            AccountantRegistrationOut = 10,
            PriceLists = 11,
            PriceListDetails = 12,
            DeliveryDocumentsIn = 13,
            EntranceGoodsOut = 14,
            MovementsOut = 15,
            ItemJournalReceiptsOut = 16,
            ItemJournalInvoicesOut = 17,
            ItemJournalDeliveryDocumentsOut = 18,
            ItemJournalEntranceGoodsOut = 19,
            ItemJournalEntranceGoodsOrdersOut = 20,
            ItemJournalInventoriesOut = 21,
            ItemJournalManualMovementsOut = 22,
            DeliveryDocumentsOut = 23,
            PromotionsOut = 24,
            ProductsOut = 25,
            StoresOut = 26,
            TransactionsOut = 27,
            FidelityCardsOut = 28,
            ContactClustersIn = 29,
            StoreVisitors = 30,
            Orders = 31,
            FidelityPoints = 32,
            Stocks = 33,
            Barcodes = 34,
            Styles = 35,
            Vouchers = 36,
            GiftCardAdjustment =37,
            VoucherMovement = 38 ,
            GiftCard=39 ,
            Virgo=40 ,
            Suppliers=41 ,
            PurchaseOrders=42,
            PickingList=43,
            OrdersOut=44,
            OrdersIn=45,
            StockIn =46,
            InvoicesOut=47,
            ReceiptsOut=48,
            StoreDayClosesOut = 49,
            DeliveryDocumentsForLogistic=50,
            Seasons=51,
            MovementsDiscounts=52,
            CustomerUpdate = 53,
            Sellout = 54,
            MNTFileCopy = 55,
            ImportErrorEmail = 56,
            ExportErrorEmail = 57,
            ExportErrorBISellOut = 58,
            BISellOut = 59,
            ResoFornitore = 60,
            NotaSpese = 61,
            Dispoportale = 62,
            ExportReceiptsRecovery = 63,
            UnitOfMeasure=64,
            AllTransactionsExport = 65,
        }
        /// <summary>
        /// Shared by the key-mapping, setting and email helpers, and committed by several of them.
        /// SetTimestamp is the one exception, because it writes through its own UnitOfWork.
        /// </summary>
        public UnitOfWork unitOfWork;
        /// <summary>
        /// Scope key for timestamp rows, for the prefix of ExportData export types and for the flag
        /// setting's attribute.
        /// </summary>
        public string Partner;
        /// <summary>
        /// Prefixed to every alert email's subject and body.
        /// </summary>
        public string PartnerFullName = "Ipos";
        /// <summary>
        /// True until SetIsSuccessfullyExportedValue loads the stored value.
        /// CheckFailedRecordsAndSendEmail and LogAndSendEmailForErrorAndRecovery read it to decide
        /// between an immediate alert, a cooldown-gated alert and a recovery email.
        /// </summary>
        public bool IsSuccessfullyExported { get; set; } = true;


        public IposConnector(UnitOfWork unitOfWork, string Partner)
        {
            this.unitOfWork = unitOfWork;
            this.Partner = Partner;
        }

        /// <summary>
        /// Creates the directory when it is missing. Any failure is logged and swallowed, so
        /// callers get no signal that the directory still does not exist.
        /// </summary>
        public void CheckDirExists(string dir)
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
        /// Loads the persisted flag, creating the setting with "True" if absent. The attribute is
        /// exportType when given, otherwise Partner. A stored value that does not parse as a bool
        /// also yields true.
        /// </summary>
        public void SetIsSuccessfullyExportedValue(string exportType = null)
        {
            string parameterValue = GetOrCreateStoreSetupParameter("IposConnectorIsSuccessfullyExported", "True", exportType ?? Partner);
            IsSuccessfullyExported = bool.TryParse(parameterValue, out bool isSuccesfull) ? isSuccesfull : true;

        }

        /// <summary>
        /// Queries in slices of 1000 ids so each IN list stays bounded. For example, 2500 ids run
        /// three queries, covering ids 0–999, 1000–1999 and 2000–2499.
        /// </summary>
        public List<Receipts> GetReceipts(List<Guid> receiptIds)
        {
            List<Receipts> result = new List<Receipts>();

            const int batchSize = 1000;
            for (int i = 0; i < receiptIds.Count; i += batchSize)
            {
                var batch = receiptIds.Skip(i).Take(batchSize).ToList();
                var batchResult = unitOfWork.Query<Receipts>().Where(x => batch.Contains(x.ReceiptId)).ToList();
                result.AddRange(batchResult);
            }

            // Each batch comes back in no defined order, so the merged list is sorted afterwards.
            // The sort is by ReceivedTime, with CreateTime breaking ties.
            result = result.OrderBy(x => x.ReceivedTime).ThenBy(x => x.CreateTime).ToList();

            return result;
        }


        /// <summary>
        /// Updates the in-memory flag and persists it as "True" or "False" in the same setting name
        /// that SetIsSuccessfullyExportedValue reads.
        /// </summary>
        public void SwitchIsSuccessfullyExportedValue(bool value, string parameterAttribute)
        {
            IsSuccessfullyExported = value;
            // An existing row is found by matching Partner. When none exists, a new row is created
            // below with the parameterAttribute argument and IsSystemSetting true.
            var setting = unitOfWork.Query<StoreSetup>().FirstOrDefault(s => s.ParameterName == "IposConnectorIsSuccessfullyExported" && s.ParameterAttribute == Partner);

            if (setting == null)
            {
                setting = new StoreSetup(unitOfWork)
                {
                    ParameterName = "IposConnectorIsSuccessfullyExported",
                    ParameterValue = IsSuccessfullyExported.ToString(),
                    ParameterAttribute = parameterAttribute,
                    ParameterDefaultValue = "True",
                    IsSystemSetting = true
                };
                unitOfWork.CommitChanges();

            }
            else
            {
                setting.ParameterValue = IsSuccessfullyExported.ToString();
                unitOfWork.CommitChanges();

            }
        }

        /// <summary>
        /// Any exception from the lookup is caught, so a missing mapping and a failed conversion of
        /// the stored key both return false with result set to default.
        /// </summary>
        public bool TryGetExternalKey<T>(string internalKey, string objectType, out T result)
        {
            bool outcome = false;
            try
            {
                result = GetExternalKey<T>(internalKey, objectType);
                outcome = true;
            }
            catch
            {
                result = default;
            }

            return outcome;
        }
        /// <summary>
        /// Same pattern as TryGetExternalKey: a missing mapping and a conversion failure both
        /// return false with a default result.
        /// </summary>
        public bool TryGetInternalKey<T>(string externalKey, string objectType, out T result)
        {
            bool outcome = false;
            try
            {
                result = GetInternalKey<T>(externalKey, objectType);
                outcome = true;
            }
            catch
            {
                result = default;
            }

            return outcome;

        }



        /// <summary>
        /// The exportType is compared as-is. To find a record written by MapKeys, the caller must
        /// pass the composed "Partner-Entity" form. The stored string is converted with
        /// Convert.ChangeType; for example, T=int turns "42" into 42.
        /// </summary>
        public T GetInternalKey<T>(string externalKey, string exportType)
        {
            LogHelper.LogDebug($"Get InternalKey for ExportKey {externalKey} from table ExportData");
            var map = unitOfWork.Query<ExportData>().FirstOrDefault(x => x.ExportKey == externalKey && x.ExportType == exportType);
            if (map == null)
            {
                LogHelper.LogError($"No mapping found in ExportData for ExportType={exportType} and ExportKey={externalKey}");
                throw new Exception($"No mapping found in ExportData for ExportType={exportType} and ExportKey={externalKey}");
            }
            LogHelper.LogDebug(externalKey + "  => " + map.InternalKey);
            return (T)Convert.ChangeType(map.InternalKey, typeof(T));
        }

        /// <summary>
        /// Mirror of GetInternalKey. It matches on InternalKey and returns the converted ExportKey,
        /// and it throws when no ExportData row matches.
        /// </summary>
        public T GetExternalKey<T>(string internalKey, string objectType)
        {
            LogHelper.LogDebug($"Get export Key for internal key {internalKey} from table ExportData");
            var map = unitOfWork.Query<ExportData>().FirstOrDefault(x => x.InternalKey == internalKey && x.ExportType == objectType);
            if (map == null)
            {
                LogHelper.LogError($"No mapping found in ExportData for ExportType={objectType} and InternalKey={internalKey}");
                throw new Exception($"No mapping found in ExportData for ExportType={objectType} and InternalKey={internalKey}");
            }
            LogHelper.LogDebug(internalKey + "  => " + map.ExportKey);
            return (T)Convert.ChangeType(map.ExportKey, typeof(T));
        }

        /// <summary>
        /// With no stored row, it falls back to dateOfTheFirstExport, or to 1 January 2000 when
        /// that is null. A first run therefore treats everything after that date as new.
        /// </summary>
        protected DateTime GetTimestamp(ApiEntity entity, DateTime? dateOfTheFirstExport = null)
        {
            var ts = unitOfWork.FindObject<IntegrationTimestamps>(DevExpress.Data.Filtering.CriteriaOperator.Parse("Partner=? AND EntityName=?", Partner, entity.ToString()));
            if (ts == null)
                return dateOfTheFirstExport ?? new DateTime(2000, 1, 1);
            return ts.Timestamp;

        }

        /// <summary>
        /// Uses a fresh UnitOfWork, so committing the timestamp does not commit or depend on
        /// pending changes in the shared unitOfWork. The execution counter increments on every
        /// call, including the first, which takes it from the default.
        /// </summary>
        protected void SetTimestamp(ApiEntity entity, DateTimeOffset timestamp)
        {
            var uow = new UnitOfWork();
            var ts = uow.FindObject<IntegrationTimestamps>(DevExpress.Data.Filtering.CriteriaOperator.Parse("Partner=? AND EntityName=?", Partner, entity.ToString()));
            if (ts == null)
            {
                ts = new IntegrationTimestamps(uow);
                ts.Partner = Partner;
                ts.EntityName = entity.ToString();

            }
            ts.Timestamp = timestamp.DateTime;
            ts.LastExecutionNumber++;
            ts.LastExecutionTime = DateTime.Now;
            uow.CommitChanges();
        }



        /// <summary>
        /// Ownership decides which key identifies an existing mapping. For a partner-owned entity,
        /// the row is found by external key and its internal key is rewritten. For an Ipos-owned
        /// entity, the row is found by internal key and its external key is rewritten.
        /// </summary>
        public void MapKeys(ApiEntity apiEntity, string internalKey, string externalKey, bool isEntityOwnedByIPos)
        {
            string exportType = $"{Partner}-{apiEntity}";
            ExportData data = null;

            if (!isEntityOwnedByIPos)
            {
                data = unitOfWork.Query<ExportData>().FirstOrDefault(x => x.ExportType == exportType && x.ExportKey == externalKey);
            }
            else
            {
                data = unitOfWork.Query<ExportData>().FirstOrDefault(x => x.ExportType == exportType && x.InternalKey == internalKey);
            }

            // ExportTime is set only when the mapping is first created. Later remaps keep the
            // original time.
            if (data == null)
                data = new ExportData(unitOfWork)
                {
                    ExportType = exportType,
                    ExportTime = DateTime.Now
                };

            data.InternalKey = internalKey;
            data.ExportKey = externalKey;
            LogHelper.LogInfo("The map was created BETWEEN Internal Key :  " + internalKey + " and  Export Key " + externalKey);

            // Commits the shared unitOfWork, so any other pending changes on it are saved as well.
            unitOfWork.CommitChanges();
        }

        /// <summary>
        /// Trims before measuring, so surrounding spaces never count toward the limit. For example,
        /// "  abcdef " with maxLength 3 returns "abc".
        /// </summary>
        protected string Left(string value, int maxLength)
        {
            if (value == null)
                return null;

            value = value.Trim();

            if (value.Length <= maxLength)
                return value;

            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// Only null or empty values take the default. A whitespace-only value such as "  " is
        /// kept, and Left then trims it to "".
        /// </summary>
        protected string ValueOrDefault(string value, string defaultValue, int maxLength)
        {
            var resultValue = !string.IsNullOrEmpty(value) ? value : defaultValue;

            return Left(resultValue, maxLength);
        }

        /// <summary>
        /// Always throws. The message names the entity and the external id that could not be
        /// resolved.
        /// </summary>
        public void RaiseEntityNotExists(string entityName, string value)
        {

            throw new Exception($"{entityName} with ExternalId {value} does not exist in MELRATRA");
        }

        protected bool IsValidEmailAddress(string email)
        {
            string trimmedMail = email.Trim();

            if (trimmedMail.EndsWith(".") || trimmedMail.EndsWith("_"))
            {
                return false;
            }

            try
            {
                var mail = new System.Net.Mail.MailAddress(email);
                return mail.Address == trimmedMail;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// With an empty attribute, the first row with that name is returned whatever its
        /// attribute. A row whose ParameterValue is null also yields defaultValue.
        /// </summary>
        public string GetStoreSetupParameterValue(string parameterName, string defaultValue, string parameterAttribute = "")
        {
            var setting = default(StoreSetup);
            if (!string.IsNullOrEmpty(parameterAttribute))
            {
                setting = unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == parameterName && o.ParameterAttribute == parameterAttribute);
            }
            else
            {
                setting = unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == parameterName);
            }

            return setting?.ParameterValue ?? defaultValue;
        }
        /// <summary>
        /// With a blank attribute, any row with the name matches. When none exists, a row is
        /// created with the default as both value and default value, committed at once, and the
        /// default is returned.
        /// </summary>
        public string GetOrCreateStoreSetupParameter(string parameterName, string defaultValue, string parameterAttribute = "")
        {
            var setting = unitOfWork.Query<StoreSetup>().FirstOrDefault(s => s.ParameterName == parameterName && (s.ParameterAttribute == parameterAttribute || string.IsNullOrWhiteSpace(parameterAttribute)));

            if (setting == null)
            {
                setting = new StoreSetup(unitOfWork)
                {
                    ParameterName = parameterName,
                    ParameterValue = defaultValue,
                    ParameterAttribute = parameterAttribute,
                    ParameterDefaultValue = defaultValue,
                    IsSystemSetting = false
                };
                unitOfWork.CommitChanges();
                return defaultValue;
            }
            else
            {
                return setting.ParameterValue;
            }
        }

        /// <summary>
        /// Applies the cooldown only when sendOncePerDay is true. The cooldown length is
        /// AlertEmailHoursCooldown in hours and must parse as an integer. Example: with "3", a last
        /// send at 09:00 and a call at 11:00, 2h &lt; 3h, so no email is sent. An entity never sent
        /// gets the fallback date from GetTimestamp, which is always past the cooldown.
        /// </summary>
        public async Task SendAlertEmail(ApiEntity apiEntity, string emailMessage, bool sendOncePerDay = true)
        {
            DateTime timestamp = GetTimestamp(apiEntity);
            string? timeCooldown = GetStoreSetupParameterValue("AlertEmailHoursCooldown", "3", "");
            TimeSpan cooldown = TimeSpan.FromHours(Convert.ToInt32(timeCooldown));

            if (sendOncePerDay && timestamp != default && (DateTime.Now - timestamp) < cooldown)
            {
                LogHelper.LogInfo($"Non imported files found. Email has already been sent today at {timestamp.TimeOfDay:hh\\:mm}.");
                return;
            }

            // 1. Recupero Parametri di Configurazione
            string smtpHost = this.GetStoreSetupParameterValue("Email", "smtp.gmail.com", "SmtpHost");
            // Every SMTP setting shares the parameter name "Email" and is told apart by its
            // attribute. The port string must parse as an int when connecting.
            string smtpPortStr = this.GetStoreSetupParameterValue("Email", "587", "SmtpPort");
            string senderAddress = this.GetStoreSetupParameterValue("Email", "alerts@mail.example", "SmtpUser");
            string smtpUser = this.GetStoreSetupParameterValue("Email", "<SMTP_PASSWORD>", "SmtpPassword");
            string smtpPassword = this.GetStoreSetupParameterValue("Email", "<APP_PASSWORD>", "ConnectorAppPassword");
            string recipients = this.GetStoreSetupParameterValue("Email", "", "ConnectorMailingList");

            string subject = this.GetStoreSetupParameterValue("Email", "Ipos Connector Export Error", "ConnectorExportErrorEmailSubject");
            string body = this.GetStoreSetupParameterValue("Email", "Ipos Connector Export process has identified errors. Please check the logs for more information", "ConnectorExportErrorEmailBody");

            // Chooses subject and body by entity. Any entity not listed below keeps the
            // export-error text loaded above.
            if (apiEntity == ApiEntity.ImportErrorEmail)
            {
                subject = this.GetStoreSetupParameterValue("Email", "Ipos Connector Import Error", "ConnectorImportErrorEmailSubject");
                body = this.GetStoreSetupParameterValue("Email", "Ipos Connector Import process has identified errors. Please check the logs for more information", "ConnectorImportErrorEmailBody");
            }
            else if (apiEntity == ApiEntity.ExportErrorEmail)
            {
                subject = this.GetStoreSetupParameterValue("Email", "Ipos Connector Export Error", "ConnectorExportErrorEmailSubject");
                body = this.GetStoreSetupParameterValue("Email", "Ipos Connector Export process has identified errors. Please check the logs for more information", "ConnectorExportErrorEmailBody");
            }
            else if (apiEntity == ApiEntity.ExportReceiptsRecovery)
            {
                subject = this.GetStoreSetupParameterValue("Email", "Ipos Connector Export Recovery", "ConnectorExportRecoveryEmailSubject");
                body = this.GetStoreSetupParameterValue("Email", "Ipos Connector Export has been resolved", "ConnectorAlertEmailBody");
            }

            LogHelper.LogInfo("Sending new alert email...");

            // 2. Preparazione Lista Destinatari
            string[] recipientList = recipients.Split(";");

            // 3. Costruzione del Messaggio
            var mimeMessage = new MimeMessage();
            mimeMessage.From.Add(new MailboxAddress(senderAddress, senderAddress));

            foreach (var recipient in recipientList)
            {
                if (!string.IsNullOrWhiteSpace(recipient))
                {
                    // This parse runs before the try, so a recipient that MailboxAddress.Parse
                    // rejects throws out of the method and nothing is sent.
                    mimeMessage.To.Add(MailboxAddress.Parse(recipient.Trim()));
                }
            }

            mimeMessage.Subject = $"{this.PartnerFullName} - {subject}";

            // Layout is the configured body, a blank line, then the caller's detail text. The
            // partner name is prefixed again to the whole text.
            string mailText = $"{body}{Environment.NewLine}{Environment.NewLine} {emailMessage}";
            mimeMessage.Body = new MimeKit.TextPart("plain")
            {
                Text = $"{this.PartnerFullName} - {mailText}"
            };

            // 4. Connessione e Invio con MailKit
            var smtpClient = new SmtpClient();
            try
            {
                // Connects with STARTTLS and authenticates with the sender address as the user
                // name.
                smtpClient.Connect(smtpHost, int.Parse(smtpPortStr), MailKit.Security.SecureSocketOptions.StartTls);

                smtpClient.Authenticate(senderAddress, smtpPassword);
                smtpClient.Send(mimeMessage);
                smtpClient.Disconnect(true);

                // Aggiorna il timestamp per prevenire invii multipli simultanei
                this.SetTimestamp(apiEntity, DateTime.Now);

                LogHelper.LogInfo($"Email has been sent.");
            }
            catch (Exception ex)
            {
                // Send failures are logged, not rethrown, so callers cannot tell whether the alert
                // went out.
                LogHelper.LogError($"An error has occured while trying to send import/export status email: {ex.Message}");
            }
            finally
            {
                // Forza la disconnessione in caso di eccezioni non gestite
                if (smtpClient.IsConnected)
                {
                    smtpClient.Disconnect(true);
                }
            }
        }
        /// <summary>
        /// Searches subfolders too. Every file still present, including ones skipped or failed by
        /// ImportImages, is listed in a cooldown-gated import error email.
        /// </summary>
        public  async Task CheckImportStatus(string importFilePath)
        {
            LogHelper.LogDebug("Checking for non imported files...");

            if (!Directory.Exists(importFilePath))
                throw new DirectoryNotFoundException($"The directory '{importFilePath}' does not exist.");

            var files = Directory.GetFiles(importFilePath, "*", SearchOption.AllDirectories);

            if (files.Length == 0)
            {
                LogHelper.LogDebug("No files are present in the IN dir, all good!");
                return;
            }

            string fileList = string.Join(Environment.NewLine, files.Select(f => Path.GetFileName(f)));

            string emailMessage = "The following files are still present in the import directory:\n" + fileList;

            await SendAlertEmail(ApiEntity.ImportErrorEmail, emailMessage);

        }
        /// <summary>
        /// Takes every non-CSV file at the top level of the input folder, in file-name order. A
        /// file that fails stays in place, is logged and no longer blocks the rest.
        /// CheckImportStatus then reports whatever remains.
        /// </summary>
        public async Task ImportImages()
        {
            string localPath = GetStoreSetupParameterValue("Connector_ImportImagesIn", @"C:\EVLEDEX\IPOS\IN", "");
            string saveFilePath = GetStoreSetupParameterValue("Connector_ImportImagesInSave", @"C:\EVLEDEX\IPOS\IN_SAVE\IMG", "");
            int maxResolution = Convert.ToInt32(GetStoreSetupParameterValue("Connector_ImportImagesMaxResolution", "1000", ""));

            ProductImageService productImageService = new ProductImageService(unitOfWork);

            if (!Directory.Exists(localPath))
                throw new DirectoryNotFoundException($"The directory '{localPath}' does not exist.");

            var allFiles = Directory.GetFiles(localPath, "*", SearchOption.TopDirectoryOnly)
                                    .Where(file => !file.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
                                    .ToArray();

            if (allFiles.Length == 0)
            {
                LogHelper.LogDebug("No Images files to import found in the directory.");

                return;
            }


            var orderedFiles = allFiles.OrderBy(f => Path.GetFileName(f)).ToList();

            foreach (var file in orderedFiles)
            {
                LogHelper.LogDebug("Start import Images from file: " + file);
                try
                {
                    string fileName = Path.GetFileName(file);
                    // Se il nome file non termina con ".jpg" lo scartiamo
                    if (!fileName.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase))
                    {
                        // The throw sends the file to the catch below, so an unsupported file is
                        // logged and left in the input folder.
                        throw new Exception($"Skipped file {fileName} because the file format is not supported");
                    }

                    // Rimuove l'estensione dal nome file
                    string nameWithoutExt = Path.GetFileNameWithoutExtension(fileName);

                    // Se c'è un "-" prendi la parte a sinistra, altrimenti l'intero
                    int dashIndex = nameWithoutExt.IndexOf('-');
                    // The product code is the name up to the first dash, with '#' turned into '-'.
                    // For example, "AB#12-2.jpg" gives "AB#12", then "AB-12", and is not default
                    // because the name contains '-'. "AB#12.jpg" gives "AB-12" and becomes the
                    // default image.
                    string productCode = (dashIndex == -1) ? nameWithoutExt : nameWithoutExt.Substring(0, dashIndex);

                    // Se contiene '#', sostituiscilo con '-'
                    productCode = productCode.Contains('#') ? productCode.Replace('#', '-') : productCode;

                    var processedImage = await GetProcessedImageAsByteArrayAsync(file, maxResolution);

                    var productImage = new SydaBex.Models.ProductImageDto
                    {
                        ProductCode = productCode,
                        ProductImage = processedImage,
                        IsDefault = !fileName.Contains('-'),
                        Name = fileName,
                        ColorCode = "-"
                    };

                    await productImageService.CreateUpdateAsync(productImage);
                    LogHelper.LogInfo($"Successfully processed image '{fileName}' for product '{productCode}'");
                    // Runs only after the image is saved, so a file whose save failed stays in the
                    // input folder.
                    MoveProcessedFile(file, saveFilePath);
                }
                catch (Exception ex)
                {
                    LogHelper.LogError("Import Images Error :" + $"Error processing file '{file}': " + ex.Message);
                }
            }

            await CheckImportStatus(localPath);
        }
        /// <summary>
        /// Always re-encodes as JPEG. Images within maxResolution on both sides keep their size;
        /// larger ones are scaled to fit.
        /// </summary>
        private async Task<byte[]> GetProcessedImageAsByteArrayAsync(string filePath, int maxResolution)
        {
            using (var image = System.Drawing.Image.FromFile(filePath))
            {
                if (image.Width > maxResolution || image.Height > maxResolution)
                {
                    var newSize = CalculateNewSize(image.Width, image.Height, maxResolution);
                    using (var resizedImage = new System.Drawing.Bitmap(image, newSize))
                    {
                        using (var ms = new MemoryStream())
                        {
                            resizedImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                            return ms.ToArray();
                        }
                    }
                }
                using (var ms = new MemoryStream())
                {
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    return ms.ToArray();
                }
            }
        }
        /// <summary>
        /// Scales by the tighter of the two ratios so both sides fit and the aspect ratio holds.
        /// Example: 4000x3000 with max 1000 gives ratio min(0.25, 0.333) = 0.25, so 1000x750. The
        /// cast to int truncates.
        /// </summary>
        private System.Drawing.Size CalculateNewSize(int originalWidth, int originalHeight, int maxResolution)
        {
            double ratio = Math.Min((double)maxResolution / originalWidth, (double)maxResolution / originalHeight);
            return new System.Drawing.Size((int)(originalWidth * ratio), (int)(originalHeight * ratio));
        }
        /// <summary>
        /// Overwrites any same-named file in the save folder. Errors are logged, not thrown, so a
        /// failed move leaves the file in the input folder.
        /// </summary>
        public  void MoveProcessedFile(string filePath, string saveFilePath)
        {
            try
            {
                // Ensure the save directory exists
                if (!Directory.Exists(saveFilePath))
                {
                    Directory.CreateDirectory(saveFilePath);
                    LogHelper.LogInfo($"Created directory: {saveFilePath}");
                }

                // Extract file name and define destination path
                string fileName = Path.GetFileName(filePath);
                string destinationPath = Path.Combine(saveFilePath, fileName);

                // If the file exists in the destination, remove it before moving
                if (File.Exists(destinationPath))
                {
                    File.Delete(destinationPath);
                }

                // Move the file to the save directory
                File.Move(filePath, destinationPath);
                LogHelper.LogInfo($"Moved file '{filePath}' to '{destinationPath}'");
            }
            catch (Exception ex)
            {
                LogHelper.LogError($"Error moving file '{filePath}': {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Reads the export queue entries for exportType and queueName and turns them into error
        /// rows. It then drives the alert cycle from IsSuccessfullyExported, which should already
        /// hold the stored state loaded by SetIsSuccessfullyExportedValue.
        /// </summary>
        protected async Task CheckFailedRecordsAndSendEmail(CyreFen.ConnectorsServices.DocumentServices documentServices, string partner, string exportType, string queueName = "")

        {
            var errorQueueEntries = documentServices
                .QueueGet(exportType, queueName)
                .Select(x =>
                {
                    // Entries whose InternalKey is not a Guid keep Guid.Empty and are dropped by
                    // the Where below. Repeated ids keep only their first entry.
                    Guid.TryParse(x.InternalKey, out Guid documentId);
                    return new
                    {
                        DocumentId = documentId,
                        Error = string.IsNullOrWhiteSpace(x.Notes) ? "No error details available." : x.Notes,
                        Attempts = x.RetryCount
                    };
                })
                .Where(x => x.DocumentId != Guid.Empty)
                .GroupBy(x => x.DocumentId)
                .Select(g => g.First())
                .ToList();


            if (errorQueueEntries.Any())
            {
                // Lists at most the first five entries in queue order and counts the rest. For
                // example, 8 documents give 5 listed and "And 3 more document(s)".
                var lastFive = errorQueueEntries.Take(5).ToList();
                int remainingCount = errorQueueEntries.Count - lastFive.Count;


                var formattedList = string.Join(Environment.NewLine + Environment.NewLine,
                            lastFive.Select((x, i) => $"{i + 1}. DocumentId: {x.DocumentId}{Environment.NewLine}   Attempts: {x.Attempts}{Environment.NewLine}   Error: {x.Error}"));

                string remainingInfo = (remainingCount > 0)
                    ? $"{Environment.NewLine}{Environment.NewLine}And {remainingCount} more document(s) remain in the export queue."
                    : string.Empty;


                string emailMessage = $@"

The following documents could not be exported and remain in the export queue:

{formattedList}{remainingInfo}

Please check the application logs for more details about the errors encountered during export.
";


                // On the first failure after a healthy state, it alerts at once, bypassing the
                // cooldown, and flips the flag to false. While the flag stays false, repeat alerts
                // wait out the cooldown.
                if (IsSuccessfullyExported)
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, emailMessage, sendOncePerDay: false);
                    SwitchIsSuccessfullyExportedValue(false, partner);
                }
                else
                {
                    await SendAlertEmail(ApiEntity.ExportErrorEmail, emailMessage, sendOncePerDay: true);
                }
            }
            else if (!IsSuccessfullyExported)
            {
                await SendAlertEmail(ApiEntity.ExportReceiptsRecovery, "", sendOncePerDay: false);
                SwitchIsSuccessfullyExportedValue(true, partner);
            }

        }

        /// <summary>
        /// Used when the export itself throws. The full exception text is logged and emailed, with
        /// the same timing as CheckFailedRecordsAndSendEmail: immediate on the first failure,
        /// cooldown-gated afterwards.
        /// </summary>
        protected async Task LogAndSendEmailForErrorAndRecovery(Exception ex)
        {

            string message = $"Export Receipts Failed {ex.ToString()}";

            LogHelper.LogError(message);
            if (IsSuccessfullyExported)
                await SendAlertEmail(ApiEntity.ExportErrorEmail, message, sendOncePerDay: false);
            else
                await SendAlertEmail(ApiEntity.ExportErrorEmail, message, sendOncePerDay: true);

            // Flips the flag only from true to false. No recovery is sent here; that happens in
            // CheckFailedRecordsAndSendEmail once the queue is empty.
            if (IsSuccessfullyExported)
            {
                SwitchIsSuccessfullyExportedValue(value: false, Partner);
            }
        }
    }
}
