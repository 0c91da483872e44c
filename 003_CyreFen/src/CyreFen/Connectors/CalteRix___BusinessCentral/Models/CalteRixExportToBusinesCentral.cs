/*
 * Converts contacts, receipts, store day closures and stock movements into flat export records
 * (Clienti, Fatture, Contabilita, Sconti_applicati, Rendicontazioni, Movimenti) and returns them
 * as lists. Each Export method reads the last timestamp stored for its ApiEntity, loads what
 * changed since then, maps it with the public Map methods, and calls SetTimestamp only after
 * mapping has finished, so an exception leaves the stored timestamp unchanged. The services, the
 * XPO queries and the raw SQL all share the UnitOfWork passed to the constructor.
 * UpdateContactsSetDefaultsBeforeExporting is a separate SQL step that fills in contact external
 * codes and cluster links, so it belongs before ExportClienti if exported contacts should carry
 * them.
 */
using DevExpress.Xpo;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Queries.Maps.InterfaceExport;
using SydaBex.Services;
using ProductService = SydaBex.Services.ProductService;

namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    /// <summary>
    /// Export connector that uses the unitOfWork field and the GetTimestamp/SetTimestamp helpers
    /// inherited from IposConnector; one instance serves every export method.
    /// </summary>
    public class CalteRixExportToBusinesCentral : IposConnector
    {
        private readonly ContactService contactService;
        private readonly StoreDayClosureService storeDayClosesService;
        private readonly ReceiptService receiptService;
        private readonly ProductService productService;
        private readonly DocumentServices documentService;
        private readonly PriceListService priceService;
        private readonly ContactClusterService contactClusterService;
        private const string EXPORTMOVEMENTS = "MOV";
        private XPCollection<PosPaymentTypes> postPaymentTypesXpo;
        /// <summary>
        /// Third-party code written into GP_TIERS for receipt movements that have no contact; the
        /// invoice export uses "-" in that case instead.
        /// </summary>
        private string defaultContactExternalCode = "SC000004";

        /// <summary>
        /// Every service is built on the same unitOfWork, so objects loaded by one are in the
        /// session the others and the XPO queries use.
        /// </summary>
        public CalteRixExportToBusinesCentral(UnitOfWork unitOfWork) : base(unitOfWork, "SCB")
        {
            contactService = new ContactService(unitOfWork);
            storeDayClosesService = new StoreDayClosureService(unitOfWork);
            productService = new ProductService(unitOfWork, true, false);
            documentService = new DocumentServices(unitOfWork);
            priceService = new PriceListService(unitOfWork);
            postPaymentTypesXpo = new XPCollection<PosPaymentTypes>(this.unitOfWork);
            contactClusterService = new ContactClusterService(unitOfWork);
            receiptService = new ReceiptService(unitOfWork);
        }

        //Operations before export
        public void UpdateContactsSetDefaultsBeforeExporting()
        {
            // Generate the external codes for the new contacts
            unitOfWork.ExecuteNonQuery(
                        @"
                UPDATE C 
                SET C.ExternalCode = S.Code + RIGHT('0000000' + CONVERT(VARCHAR(10), NumericId), 7)
                FROM Contacts C JOIN Stores S ON S.StoreId = C.CreateStoreId
                WHERE (C.ExternalCode IS NULL OR LEN(C.ExternalCode) = 36)
                    AND C.LastUpdateTime > GETDATE() - 30
                ");

            // Assign contacts without a cluster to the default cluster
            unitOfWork.ExecuteNonQuery(
                @"
                DECLARE @DefaultContactClusterId INT = (SELECT ContactClusterId FROM ContactClusters WHERE Code='SBC')
                INSERT INTO ContactClusterDetails ([ContactClusterId], ContactId, IsEnabled)
                SELECT @DefaultContactClusterId AS [ContactClusterId], ContactId, 1 AS IsEnabled
                FROM Contacts 
                WHERE ContactId NOT IN (SELECT ContactID FROM ContactClusterDetails)
                    AND LastUpdateTime > GETDATE() - 30
                "
                );
            // The two statements change Contacts and ContactClusterDetails directly in the
            // database, outside the session's cached objects, so this reload lets later reads
            // through unitOfWork see the new values. The first statement gives contacts updated in
            // the last 30 days whose ExternalCode is null or 36 characters long a code made of the
            // creating store's code plus NumericId left-padded to 7 digits, e.g. store "S01" and
            // NumericId 42 give "S010000042". The second links recent contacts with no cluster row
            // to the cluster coded 'SBC'.
            unitOfWork.ReloadChangedObjects();
        }

        //Export data
        public async Task<List<Clienti>> ExportClienti()
        {
            try
            {
                // Taken before the query runs; ToDate is read a moment later, so the next run
                // starts slightly earlier than this run ended and a contact changed in between can
                // be exported twice but not skipped.
                var startExportTime = DateTime.Now;
                // Lower bound of the window: the time saved by the last successful run of this
                // export.
                var lastTs = GetTimestamp(ApiEntity.CustomersOut);
                LogHelper.LogDebug($"Timestamp retrieved: {lastTs}");

                var filterContactDto = new DateListFilter
                {
                    FromDate = lastTs,
                    ToDate = DateTime.Now
                };

                var contactList = await contactService.GetListAsync(filterContactDto);
                LogHelper.LogInfo($"{contactList.Count} new contacts to export");

                LogHelper.LogDebug("Mapping contacts to customers...");
                // Mapping is synchronous and one-to-one, so the result has exactly as many
                // customers as contacts loaded.
                var customerList = contactList.Select(MapContactDtoToScbCustomer).ToList();

                LogHelper.LogDebug("Setting new timestamp...");
                // Reached only when loading and mapping succeeded; an exception jumps past it to
                // the catch.
                SetTimestamp(ApiEntity.CustomersOut, startExportTime);
                LogHelper.LogInfo("Finished exporting Customers");

                return customerList;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("An error occurred while exporting customers", ex);
                // Callers receive a plain Exception; the original exception and its type survive
                // only as InnerException.
                throw new Exception("Error exporting customers", ex);
            }
        }
        /// <summary>
        /// Builds one customer record from a contact, using "X" and "-" as the target's yes/no
        /// values. T_PARTICULIER is "X" for a person and "-" for a legal person. T_EAN takes the
        /// first 12 characters of Notes, trimmed and stripped of line breaks, only when Notes is
        /// longer than 12 characters; null Notes or Notes of 12 characters or fewer give "-", e.g.
        /// "ABC" becomes "-".
        /// </summary>
        public Clienti MapContactDtoToScbCustomer(ContactDto contactDto)
        {
            LogHelper.LogDebug($"Mapping contact: {contactDto.CustomerNumber}");

            // Only the first cluster is exported, as CATEGORIA; a contact with no clusters gets a
            // null CATEGORIA.
            var contactCluster = contactDto.ContactClusters.FirstOrDefault();

            var scbCustomer = new Clienti
            {
                T_TIERS = contactDto.ExternalId,
                T_ADRESSE = contactDto.StreetName,
                T_ADRESSE2 = contactDto.StreetNumber,
                T_ADRESSE3 = contactDto.ApartmentNumber,
                T_CODEPOSTAL = contactDto.PostalCode,
                T_VILLE = contactDto.City,
                T_PAYS = contactDto.CountryCodeISO,
                T_NIF = contactDto.FiscalCode,
                T_SIRET = contactDto.VatCode,
                T_TELEPHONE = contactDto.Mobile,
                T_FERME = "-",
                T_EMAIL = contactDto.Email,
                T_LIBELLE = contactDto.LastName,
                T_PRENOM = contactDto.FirstName,
                T_REGION = contactDto.RegionCode,
                T_PARTICULIER = contactDto.IsLegalPerson ? "-" : "X",
                PEC = contactDto.EInvoiceCertifiedEmail,
                CODDESTINATARIO = contactDto.EInvoiceDestinationCode,
                T_ETABCREATION = contactDto.StoreCode,
                T_EAN = contactDto.Notes?.Length > 12 ? contactDto.Notes?.Substring(0, 12).Trim().Replace("\r", String.Empty).Replace("\n", String.Empty) : "-",
                CATEGORIA = contactCluster?.Code,
                YTC_BOOLLIBRE1 = "-",
                YTC_BOOLLIBRE2 = "-",
            };

            // For legal persons the company name replaces the last name set in the initializer
            // above.
            if (contactDto.IsLegalPerson)
            {
                scbCustomer.T_LIBELLE = contactDto.LegalPersonName;
            }

            // Any gender value other than exactly "M" or "F", including null or lower case, is
            // exported as "-".
            if (contactDto.Gender == "M")
            {
                scbCustomer.T_SEXE = "M";
            }
            else if (contactDto.Gender == "F")
            {
                scbCustomer.T_SEXE = "F";
            }
            else
            {
                scbCustomer.T_SEXE = "-";
            }

            // A missing birth date is sent as day 1, month 1, year 1900 rather than left empty.
            if (contactDto.BirthDate != null)
            {
                scbCustomer.T_JOURNAISSANCE = contactDto.BirthDate.Value.Day;
                scbCustomer.T_MOISNAISSANCE = contactDto.BirthDate.Value.Month;
                scbCustomer.T_ANNEENAISSANCE = contactDto.BirthDate.Value.Year;
            }
            else
            {
                scbCustomer.T_JOURNAISSANCE = 1;
                scbCustomer.T_MOISNAISSANCE = 1;
                scbCustomer.T_ANNEENAISSANCE = 1900;
            }

            // Without a CreateTime, DATACREAZIONE is left at its default.
            if (contactDto.CreateTime != null)
            {
                scbCustomer.DATACREAZIONE = contactDto.CreateTime.Value.ToString("yyyyMMdd HH:mm:ss");
            }
            LogHelper.LogDebug($"Finished mapping contact: {contactDto.CustomerNumber}");
            return scbCustomer;
        }

        /// <summary>
        /// Same timestamp pattern as ExportClienti, on the InvoicesOut entity: the window runs from
        /// the stored time to now, and the new time is saved only after mapping.
        /// </summary>
        public async Task<List<Fatture>> ExportFatture()
        {
            LogHelper.LogInfo("Start exporting Invoices");
            try
            {
                var startExportTime = DateTime.Now;
                var lastTs = GetTimestamp(ApiEntity.InvoicesOut);
                LogHelper.LogDebug($"Timestamp retrieved: {lastTs}");

                var filterReceiptDto = new DateStoreListFilter
                {
                    FromDate = lastTs,
                    ToDate = DateTime.Now,
                    SourceStoreCode = null
                };

                var receiptList = await receiptService.GetListAsync(filterReceiptDto);

                LogHelper.LogDebug("Mapping receipts to invoices...");
                // Receipts without an invoice number are loaded here but dropped during mapping.
                var fattureList = await MapReceiptToFatture(receiptList);

                LogHelper.LogDebug("Setting new timestamp...");
                SetTimestamp(ApiEntity.InvoicesOut, startExportTime);
                LogHelper.LogInfo("Finished exporting Invoices");

                return fattureList;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("An error occurred while exporting invoices", ex);
                throw new Exception("Error exporting invoices", ex);
            }
        }
        /// <summary>
        /// Produces one Fatture per receipt row, and only for receipts that have an InvoiceNumber.
        /// Contacts are fetched one await at a time, one per invoiced receipt with a ContactId.
        /// </summary>
        public async Task<List<Fatture>> MapReceiptToFatture(List<ReceiptDto> receiptDtoList)
        {
            var fattureList = new List<Fatture>();

            foreach (var receiptDto in receiptDtoList)
            {
                // Null or empty InvoiceNumber means the receipt was not invoiced, so it yields no
                // records.
                if (string.IsNullOrEmpty(receiptDto.InvoiceNumber))
                {
                    continue;
                }

                LogHelper.LogDebug($"Processing receipt: {receiptDto.ReceiptNumber}");
                // A receipt without ContactId, or whose lookup returns null, is exported with
                // GP_TIERS "-" and all contact fields null.
                var contactDto = receiptDto.ContactId != null
                    ? await contactService.GetAsync(receiptDto.ContactId.Value)
                    : null;

                if (contactDto != null)
                {
                    LogHelper.LogDebug($"Retrieved contact for receipt: {receiptDto.ContactId.Value}");
                }
                else
                {
                    LogHelper.LogDebug($"No contact found for receipt: {receiptDto.ReceiptNumber}, default contact will be used.");
                }

                var totalIva = receiptDto.Rows.Sum(row => (row.NetUnitValueVatIncluded - row.NetUnitValueVatExcluded) * row.Quantity);

                // Header and contact fields are copied onto every row record, so a receipt with
                // three rows gives three records sharing the same GP_NUMERO, GP_NUMPIECE and
                // totals, distinguished by GL_NUMLIGNE. Notes are cut to 17 characters and
                // LegalPersonName to 35 here.
                foreach (var row in receiptDto.Rows)
                {
                    LogHelper.LogDebug($"Mapping row: {row.RowIndex} of receipt: {receiptDto.ReceiptNumber}");
                    // GP_NUMERO is CreateTime as yyMMdd plus the receipt number padded to 3 digits
                    // (receipt 7 ends in "007"; PadLeft never truncates, so 1234 stays "1234").
                    // GP_NUMPIECE is "F", year as yy, store code padded to 5, MMdd, then the
                    // receipt number padded to 5: store "12" and receipt 7 give "F" + yy + "00012"
                    // + MMdd + "00007".
                    var newFatt = new Fatture
                    {
                        GP_NATUREPIECEG = "FFO",
                        GP_NUMERO = receiptDto.CreateTime.ToString("yyMMdd") + receiptDto.ReceiptNumber.ToString().PadLeft(3, '0'),
                        GP_ETABLISSEMENT = receiptDto.StoreCode,
                        GP_DEPOT = receiptDto.StoreCode,
                        GP_DATEPIECE = receiptDto.CreateTime.ToString("yyyyMMdd"),
                        GP_DEVISE = row.CurrencyId,
                        GP_REFINTERNE = receiptDto.InvoiceNumber,
                        GP_NUMPIECE = "F" + receiptDto.CreateTime.ToString("yy") + receiptDto.StoreCode.PadLeft(5, '0') + receiptDto.CreateTime.ToString("MMdd") + receiptDto.ReceiptNumber.ToString().PadLeft(5, '0'),
                        GP_TIERS = contactDto != null ? contactDto.ExternalId : "-",
                        T_EAN = contactDto?.Notes?.Length > 17 ? contactDto?.Notes?.Substring(0, 17) : "-",
                        T_LIBELLE = contactDto?.LegalPersonName?.Length > 35
                        ? contactDto?.LegalPersonName.Substring(0, 35)
                        : contactDto?.LegalPersonName,
                        T_ADRESSE1 = contactDto?.StreetName,
                        T_ADRESSE2 = contactDto?.StreetNumber,
                        T_ADRESSE3 = contactDto?.ApartmentNumber?.ToString(),
                        T_CODEPOSTAL = contactDto?.PostalCode,
                        T_VILLE = contactDto?.City,
                        TXC_PAYS = contactDto?.CountryCodeISO,
                        T_SIRET = contactDto?.VatCode,
                        T_TELEPHONE = contactDto?.Mobile,
                        T_CODICEDEST = contactDto?.EInvoiceDestinationCode,
                        T_EMAILPEC = contactDto?.EInvoiceCertifiedEmail,
                        GL_NUMLIGNE = row.RowIndex,
                        CODBARRECUSTOM = row.Barcode,
                        GL_QTEFACT = row.Quantity,
                        UNITARIOIVATO = row.NetUnitValueVatIncluded * Convert.ToDecimal(receiptDto.TransactionSign),
                        TOTIVATO = row.NetUnitValueVatIncluded * row.Quantity * Convert.ToDecimal(receiptDto.TransactionSign),
                        TOTNETTO = row.NetUnitValueVatExcluded * row.Quantity * Convert.ToDecimal(receiptDto.TransactionSign),
                        UNITARIONETTO = row.NetUnitValueVatExcluded * Convert.ToDecimal(receiptDto.TransactionSign),
                        GL_FAMILLETAXE1 = "NOR",
                        RIFERIMENTOSCONTRINO = $"{receiptDto.FiscalPrinterSerialNumber}|{receiptDto.InvoiceDate?.Date.ToString("yyyy-MM-dd")}|{receiptDto.FiscalPrinterZReportNumber}|{receiptDto.ReceiptFiscalNumber}",
                        TOTALESCONTRINO = receiptDto.AmountVatIncluded * Convert.ToDecimal(receiptDto.TransactionSign),
                        TOTALEIVASCONTRINO = Math.Round(receiptDto.AmountVatIncluded / 1.22M * 0.22M, 2) * receiptDto.TransactionSign ?? 0,
                        TAXFREE = "-",
                        NOME = contactDto?.FirstName,
                        COGNOME = contactDto?.LastName,
                        COD_FISCALE = contactDto?.FiscalCode
                    };
                    // The amounts in each added record are multiplied by TransactionSign, so a
                    // receipt with sign -1 exports negative values. TOTALEIVASCONTRINO is the
                    // gross total times 0.22/1.22, rounded to 2 places, e.g. 122.00 gives 22.00
                    // (or -22.00 with sign -1); if the amount or sign is null the ?? makes it 0.
                    fattureList.Add(newFatt);
                }
            }
            return fattureList;
        }

        /// <summary>
        /// Payment export on the ReceiptsOut timestamp; it loads receipts with the same kind of
        /// filter as ExportFatture but keeps every receipt, invoiced or not.
        /// </summary>
        public async Task<List<Contabilita>> ExportPayments()
        {
            LogHelper.LogInfo("Start exporting Receipt Payments");

            try
            {
                var startExportTime = DateTime.Now;
                var lastTs = GetTimestamp(ApiEntity.ReceiptsOut);
                LogHelper.LogDebug($"Timestamp retrieved: {lastTs}");

                var filterReceiptDto = new DateStoreListFilter
                {
                    FromDate = lastTs,
                    ToDate = DateTime.Now,
                    SourceStoreCode = null
                };

                var receiptList = await receiptService.GetListAsync(filterReceiptDto);
                LogHelper.LogInfo($"{receiptList.Count} receipts to process");

                LogHelper.LogDebug("Mapping receipts to Contabilita...");
                // Static and synchronous: payment mapping needs no further lookups.
                var contabilitaList = MapReceiptPaymentsToContabilita(receiptList);
                LogHelper.LogDebug("Setting new timestamp...");
                SetTimestamp(ApiEntity.ReceiptsOut, startExportTime);
                LogHelper.LogInfo("Finished exporting Receipts");
                return contabilitaList;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("An error occurred while exporting receipts", ex);
                // Rethrows the original exception with its stack, unlike ExportClienti and
                // ExportFatture, which wrap it.
                throw;
            }
        }

        /// <summary>
        /// Emits one Contabilita per payment; a receipt with no payments contributes nothing.
        /// ROWNUMBER restarts at 1 for each receipt, and NUMERO uses the same yyMMdd plus 3-digit
        /// receipt-number key as the invoice and receipt-movement exports.
        /// </summary>
        public static List<Contabilita> MapReceiptPaymentsToContabilita(List<ReceiptDto> receiptDtos)
        {
            var contabilitaList = new List<Contabilita>();

            foreach (var receiptDto in receiptDtos)
            {
                LogHelper.LogDebug($"Processing Receipt: {receiptDto.ReceiptNumber}, Store: {receiptDto.StoreCode}, Day {receiptDto.CreateTime.ToString("dd/MM/yyyy")}.");

                // The currency comes from the receipt's first row; a receipt with no rows, or a
                // null currency, falls back to "EUR" below.
                var currencyId = receiptDto.Rows.FirstOrDefault()?.CurrencyId;
                var rowsCounter = 1;
                foreach (var payment in receiptDto.Payments)
                {
                    LogHelper.LogDebug($"Mapping payment: {rowsCounter} of receipt: {receiptDto.ReceiptNumber}");
                    // IMPORTOSCONTRINO uses .Value on the nullable product, so a null payment
                    // amount or sign throws InvalidOperationException instead of exporting a row.
                    // TAXAMOUNT is the signed amount times 0.22/1.22 rounded to 2 places: a
                    // payment of 61.00 with sign 1 gives 11.00, with sign -1 gives -11.00.
                    var contabilita = new Contabilita
                    {
                        SITO = receiptDto.StoreCode,
                        NUMERO = receiptDto.CreateTime.ToString("yyMMdd") + receiptDto.ReceiptNumber.ToString().PadLeft(3, '0'),
                        DATA = receiptDto.CreateTime.Date.ToString("yyyyMMdd"),
                        ROWNUMBER = rowsCounter++,
                        TIPOPAGAMENTO = payment?.PaymentTypeExternalCode,
                        IMPORTOSCONTRINO = Math.Round((payment.Amount * receiptDto.TransactionSign).Value, 2),
                        DIVISA = currencyId ?? "EUR",
                        TAXAMOUNT = Math.Round(payment.Amount / 1.22M * 0.22M * receiptDto.TransactionSign.Value, 2),
                        TAXTYPE = "NOR"
                    };

                    contabilitaList.Add(contabilita);
                }
            }
            return contabilitaList;
        }

        public async Task<List<Sconti_applicati>> ExportScontiAplicati()
        {
            LogHelper.LogInfo("Start exporting StoreDayCloses");

            try
            {
                var startExportTime = DateTime.Now;
                // This export keeps its own MovementsDiscounts timestamp, separate from the
                // invoice and payment exports, even though it reads the same receipts.
                var lastTs = GetTimestamp(ApiEntity.MovementsDiscounts);
                LogHelper.LogDebug($"Timestamp retrieved: {lastTs}");

                var filterReceiptDto = new DateStoreListFilter
                {
                    FromDate = lastTs,
                    ToDate = DateTime.Now,
                    SourceStoreCode = null
                };

                var receiptList = await receiptService.GetListAsync(filterReceiptDto);
                LogHelper.LogInfo($"{receiptList.Count} receipts to process");

                LogHelper.LogDebug("Mapping receipts to Sconti Applicati...");
                var scontiAplicati = await MapReceiptToScontiAplicato(receiptList);

                LogHelper.LogDebug("Setting new timestamp...");
                SetTimestamp(ApiEntity.MovementsDiscounts, startExportTime);
                LogHelper.LogInfo("Finished exporting StoreDayCloses");
                return scontiAplicati;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("An error occurred while exporting StoreDayCloses", ex);
                // The inner message is logged separately because the rethrown exception's own
                // message may not show it.
                if (ex.InnerException != null)
                {
                    LogHelper.LogError("Inner exception: " + ex.InnerException.Message);
                }
                throw;
            }
        }

        /// <summary>
        /// Emits one record per discount on each row. N_RIGA is the row's 1-based position in the
        /// receipt, counting rows without discounts; PROG_RIGA numbers the discounts within a row.
        /// Rows A (2 discounts), B (none) and C (1 discount) give (N_RIGA, PROG_RIGA) = (1,1),
        /// (1,2), (3,1).
        /// </summary>
        public async Task<List<Sconti_applicati>> MapReceiptToScontiAplicato(List<ReceiptDto> receiptsDto)
        {
            var scontiAplicatiList = new List<Sconti_applicati>();

            foreach (var receiptDto in receiptsDto)
            {
                LogHelper.LogDebug($"Processing receipt: {receiptDto.ReceiptNumber}");
                int index = 1;

                foreach (var receiptRow in receiptDto.Rows)
                {
                    // Product and store price are awaited for every row, even rows with no
                    // discounts, so the cost is two lookups per receipt row.
                    var product = await productService.GetAsync(receiptRow.ProductId);
                    var price = await priceService.GetByIdAndStoreAsync(receiptRow.ProductId, receiptDto.StoreId);

                    LogHelper.LogDebug("Retrieved product and price for product ID: " + receiptRow.ProductId);

                    int progRiga = 1;
                    foreach (var discount in receiptRow.Discounts)
                    {
                        LogHelper.LogDebug("Processing discount: " + discount.DiscountCauseCode);

                        // TIPOPROMO and NOMEPROMO both carry the discount cause code;
                        // PREZZO_UNITARIO_LISTINO is the store's list price, not the price
                        // actually charged.
                        var newDiscount = new Sconti_applicati()
                        {
                            N_RIGA = index,
                            MOV_TYPE = "FFO",
                            NEGOZIO = receiptDto.StoreCode,
                            N_SCONTRINO = receiptDto.CreateTime.ToString("yyMMdd") + receiptDto.ReceiptNumber.ToString().PadLeft(3, '0'),
                            PROG_RIGA = progRiga,
                            ARTICOLO = product.ExternalId,
                            TAGLIA = receiptRow.SizeCode,
                            BARCODE = receiptRow.Barcode,
                            TIPOPROMO = discount.DiscountCauseCode,
                            NOMEPROMO = discount.DiscountCauseCode,
                            IMPORTO_SCONTO = discount.DiscountValue,
                            PREZZO_UNITARIO_LISTINO = price.Price
                        };

                        progRiga++;
                        scontiAplicatiList.Add(newDiscount);
                    }
                    index++;
                }
            }
            return scontiAplicatiList;
        }

        public async Task<List<Rendicontazioni>> ExportRendicontazioni()
        {

            LogHelper.LogInfo("Start exporting StoreDayCloses");

            try
            {
                // Closures are read from the stored time up to two hours before now, and that
                // cut-off becomes the next start, so closures from the last two hours wait for a
                // later run.
                var lastTs = GetTimestamp(ApiEntity.StoreDayClosesOut);

                var newTs = DateTime.Now.AddHours(-2);

                var filterStoreDayClosuresDto = new DateStoreListFilter
                {
                    FromDate = lastTs,
                    ToDate = newTs,
                    SourceStoreCode = null
                };

                var storeDayClosures = await storeDayClosesService.GetListAsync(filterStoreDayClosuresDto);

                // Only closures with at least one CC_VENDITAPRODOTTI movement are mapped. ToList
                // materializes the filtered closures before SelectMany runs the mapper, which
                // blocks on a store lookup for each closure.
                var rendicontazioni = storeDayClosures
                    .Where(x => x.MoneyMovements.Any(mm => mm.CauseCode == "CC_VENDITAPRODOTTI"))
                    .ToList()
                    .SelectMany(MapStoreDayCloseToRendicontazioni)
                    .ToList();

                LogHelper.LogInfo("Finished exporting StoreDayCloses");

                // Saved after the mapping, so a failing closure leaves the window unchanged for
                // the next run.
                SetTimestamp(ApiEntity.StoreDayClosesOut, newTs);
                return rendicontazioni;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("An error occurred while exporting StoreDayCloses", ex);
                if (ex.InnerException != null)
                {
                    LogHelper.LogError("Inner exception: " + ex.InnerException.Message);
                }
                throw;
            }
        }
        /// <summary>
        /// Builds the day-close report rows for one closure: a type 2 and a type 4 row per non-BR
        /// sales movement, a type 2 and a type 4 row for the net BR voucher amount, one type 3 VAT
        /// total row, and one type 6 row per VAT rate. The rows are then ordered by TIPO and
        /// COD_PAG and numbered from 1. A closure with no receipts yields an empty list.
        /// </summary>
        public List<Rendicontazioni> MapStoreDayCloseToRendicontazioni(StoreDayClosureDto storeDayClosure)
        {
            // .Result blocks the calling thread until the async store lookup completes; it runs
            // once per closure.
            var store = new StoreService(unitOfWork).GetAsync(storeDayClosure.StoreId).Result;
            var rendicontazioniList = new List<Rendicontazioni>();
            int i = 1;

            // Extract money movements
            var mms = storeDayClosure.MoneyMovements.Where(x => x.Amount != 0).ToList();
            // VAT lines with zero or negative VatValue are dropped, so a rate whose lines are all
            // zero-VAT gets no type 6 row; the type 3 total still reads every Vats line.
            var vats = storeDayClosure.Vats.Where(x => x.VatValue > 0).ToList();

            // Without receipts nothing is produced, even when money movements exist.
            if (storeDayClosure.Receipts.Any())
            {
                // Create Rendicontazioni for each payment type in MoneyMovements
                foreach (var moneyMovement in mms.Where(x => x.CauseCode == "CC_VENDITAPRODOTTI" && x.PaymentTypeCode != "BR"))
                {
                    // The same movement and amount feed both rows; only the type 4 row carries the
                    // operator code and name.
                    var rendicontazioniType2 = CreateRendicontazioniType2and4Payments(storeDayClosure, store, "2", moneyMovement, moneyMovement.Amount);
                    rendicontazioniList.Add(rendicontazioniType2);
                    var rendicontazioniType4 = CreateRendicontazioniType2and4Payments(storeDayClosure, store, "4", moneyMovement, moneyMovement.Amount);
                    rendicontazioniList.Add(rendicontazioniType4);
                }

                // Only the first BR sales movement and the first BR refund movement are
                // considered; any further BR movements with the same cause are ignored.
                var buonoRitiroMoneyMovement = mms
                    .FirstOrDefault(x => x.PaymentTypeCode == "BR" && x.CauseCode == "CC_VENDITAPRODOTTI");

                var buonoRitiroMoneyMovementRefund = mms
                    .FirstOrDefault(x => x.PaymentTypeCode == "BR" && x.CauseCode == "CC_EMISSIONEBUONORESO");

                // Net voucher amount is sales minus refunds, e.g. 50 sold and 20 refunded give 30;
                // 0 sold and 20 refunded give -20.
                decimal sumBr = 0;
                if (buonoRitiroMoneyMovement != null)
                {
                    sumBr += buonoRitiroMoneyMovement.Amount;
                }
                if (buonoRitiroMoneyMovementRefund != null)
                {
                    sumBr -= buonoRitiroMoneyMovementRefund.Amount;
                }

                // A net of zero, including when neither movement exists, produces no voucher rows.
                if (sumBr != decimal.Zero)
                {
                    // When there is no BR sales movement the refund movement supplies COD_PAG and
                    // the payment name; the amount is always the net sumBr.
                    var rendicontazioniType2MovWithdrawalVoucher = CreateRendicontazioniType2and4Payments(storeDayClosure, store, "2", buonoRitiroMoneyMovement ?? buonoRitiroMoneyMovementRefund, sumBr);
                    var rendicontazioniType4MovWithdrawalVoucher = CreateRendicontazioniType2and4Payments(storeDayClosure, store, "4", buonoRitiroMoneyMovement ?? buonoRitiroMoneyMovementRefund, sumBr);
                    rendicontazioniList.Add(rendicontazioniType2MovWithdrawalVoucher);
                    rendicontazioniList.Add(rendicontazioniType4MovWithdrawalVoucher);
                }

                // Create Rendicontazioni for VAT totals
                var rendicontazioniType3 = CreateRendicontazioniType3VatTotals(storeDayClosure, store, "3");
                // Exactly one type 3 row per closure that has receipts.
                rendicontazioniList.Add(rendicontazioniType3);

                // Create Rendicontazioni for each VAT rate
                foreach (var vatGroup in vats.Where(x => x.VatValue > 0).GroupBy(x => x.VatRate).ToList())
                {
                    var rendicontazioniType6 = CreateRendicontazioniType6Vat(storeDayClosure, store, vatGroup, "6");
                    rendicontazioniList.Add(rendicontazioniType6);
                }

                // TIPO is a one-character string, so "2" < "3" < "4" < "6" and string ordering
                // matches numeric order. NUMRIGA follows this sorted order, and NUMRENDICONTAZIONE
                // is overwritten with the closure number or an empty string, which replaces the
                // possibly null value set by the type 2 and type 4 builder. With cash and card
                // movements, the rows go type 2 by COD_PAG, then type 3, type 4 by COD_PAG, then
                // type 6.
                rendicontazioniList = rendicontazioniList.OrderBy(x => x.TIPO).ThenBy(x => x.COD_PAG).ToList();
                foreach (var day in rendicontazioniList)
                {
                    day.NUMRENDICONTAZIONE = storeDayClosure.FiscalClosureNumber ?? string.Empty;
                    day.NUMRIGA = i++;
                }
            }
            else
            {
                LogHelper.LogInfo($"No sales found for store day close {storeDayClosure.CreateTime} / Store {store.Code}.");
            }

            // Sorting again leaves the numbered list in the same order; in the empty case it
            // simply returns the empty list.
            return rendicontazioniList.OrderBy(x => x.TIPO).ThenBy(x => x.COD_PAG).ToList();
        }

        /// <summary>
        /// One type 6 row for one VAT rate: the amount fields start at 0 and are accumulated from
        /// the group's lines. COD_IVA is fixed to "NOR", and the payment fields stay empty.
        /// </summary>
        private Rendicontazioni CreateRendicontazioniType6Vat(StoreDayClosureDto storeDayClosure, StoreDto storeDto, IGrouping<float, StoreDayClosureVats> vatGroup, string tipo)
        {
            var fondoCassa = storeDayClosure.MoneyMovements.FirstOrDefault(x => x.CauseCode == "CC_APERTURAFONDOCASSA");
            if (fondoCassa != null)
            {
                Convert.ToInt32(fondoCassa.Amount);
            }

            var rendicontazione = new Rendicontazioni
            {
                NRNEGOZIO = storeDayClosure.StoreCode.Trim(),
                IDCASSA = storeDayClosure.CashRegister.ToString(),
                DATADOCUMENTO = storeDayClosure.OpenTime,
                CODCATENA = storeDto.Notes,
                TIPO = tipo,
                LORDO = 0,
                IMPONIBILE = 0,
                IVA = 0,
                FONDOCASSA = 0,
                COD_IVA = "NOR",
                COD_PAG = string.Empty,
                TOTALECEGID = 0,
                TOTALEDICHIARATO = 0,
                DIFFTOTALE = 0,
                DESC_PAGAMENTO = string.Empty,
                IDSTAFF = string.Empty,
                COGNOME_VEND = string.Empty,
                DESC_IVA = string.Empty,
                FONDOCASSAINIT = 0,
                IMPVENDITE = 0,
                IMPDICHIARATO = 0,
                NUMRENDICONTAZIONE = storeDayClosure.FiscalClosureNumber ?? string.Empty
            };

            foreach (var vat in vatGroup)
            {
                // 'N' lines are subtracted and every other document type is added, e.g. a 'V' line
                // of 122/100/22 and an 'N' line of 61/50/11 give LORDO 61, IMPONIBILE 50, IVA 11.
                var sign = vat.DocumentType == 'N' ? -1 : 1;

                rendicontazione.LORDO += vat.ValueVatIncluded * sign;
                rendicontazione.IMPONIBILE += vat.ValueVatExcluded * sign;
                rendicontazione.IVA += vat.VatValue * sign;
            }

            return rendicontazione;
        }
        /// <summary>
        /// One row with the whole closure's VAT totals: 'V' lines minus 'N' lines across every
        /// rate, including lines with zero VatValue. Lines of any other document type are left out
        /// here, while the type 6 rows add them.
        /// </summary>
        private Rendicontazioni CreateRendicontazioniType3VatTotals(StoreDayClosureDto storeDayClosure, StoreDto storeDto, string tipo)
        {
            var fondoCassa = storeDayClosure.MoneyMovements.FirstOrDefault(x => x.CauseCode == "CC_APERTURAFONDOCASSA");
            if (fondoCassa != null)
            {
                Convert.ToInt32(fondoCassa.Amount);
            }

            var rendicontazione = new Rendicontazioni
            {
                NRNEGOZIO = storeDayClosure.StoreCode.Trim(),
                IDCASSA = storeDayClosure.CashRegister.ToString(),
                DATADOCUMENTO = storeDayClosure.OpenTime,
                CODCATENA = storeDto.Notes,
                TIPO = tipo,
                LORDO =
                                storeDayClosure.Vats.Where(x => x.DocumentType == 'V').Sum(x => x.ValueVatIncluded)
                              - storeDayClosure.Vats.Where(x => x.DocumentType == 'N').Sum(x => x.ValueVatIncluded),
                IMPONIBILE =
                                storeDayClosure.Vats.Where(x => x.DocumentType == 'V').Sum(x => x.ValueVatExcluded)
                              - storeDayClosure.Vats.Where(x => x.DocumentType == 'N').Sum(x => x.ValueVatExcluded),
                IVA = (storeDayClosure.Vats?.Where(x => x.DocumentType == 'V').Sum(x => x.VatValue) -
                        storeDayClosure.Vats?.Where(x => x.DocumentType == 'N').Sum(x => x.VatValue)) ?? 0,
                FONDOCASSA = 0,
                COD_IVA = string.Empty,
                COD_PAG = string.Empty,
                TOTALECEGID = 0,
                TOTALEDICHIARATO = 0,
                DIFFTOTALE = 0,
                DESC_PAGAMENTO = string.Empty,
                IDSTAFF = string.Empty,
                COGNOME_VEND = string.Empty,
                DESC_IVA = string.Empty,
                FONDOCASSAINIT = 0,
                IMPVENDITE = 0,
                IMPDICHIARATO = 0,
                NUMRENDICONTAZIONE = storeDayClosure.FiscalClosureNumber ?? string.Empty
            };
            return rendicontazione;
        }
        /// <summary>
        /// Payment row of type 2 or 4. TOTALECEGID, TOTALEDICHIARATO, IMPVENDITE and IMPDICHIARATO
        /// all receive the same amount, so DIFFTOTALE is 0. For type "4" the operator's code goes
        /// in IDSTAFF and Username goes in both COGNOME_VEND and NOME_VEND; for any other tipo
        /// these stay empty.
        /// </summary>
        private Rendicontazioni CreateRendicontazioniType2and4Payments(StoreDayClosureDto storeDayClosure, StoreDto storeDto, string tipo, MoneyMovementsDto moneyMovement, decimal amount)
        {

            return new Rendicontazioni
            {
                NRNEGOZIO = storeDayClosure.StoreCode.Trim(),
                IDCASSA = storeDayClosure.CashRegister.ToString(),
                DATADOCUMENTO = storeDayClosure.OpenTime,
                CODCATENA = storeDto.Notes,
                TIPO = tipo,
                LORDO = 0,
                IMPONIBILE = 0,
                IVA = 0,
                FONDOCASSA = 0,
                COD_IVA = string.Empty,
                COD_PAG = moneyMovement.PaymentCode,
                TOTALECEGID = amount,
                TOTALEDICHIARATO = amount,
                DIFFTOTALE = 0,
                DESC_PAGAMENTO = moneyMovement.PaymentName.Trim(),
                IDSTAFF = tipo == "4" ? storeDayClosure.UserCode.ToString() : string.Empty,
                COGNOME_VEND = tipo == "4" ? storeDayClosure.Username : string.Empty,
                NOME_VEND = tipo == "4" ? storeDayClosure.Username : string.Empty,
                DESC_IVA = string.Empty,
                FONDOCASSAINIT = 0,
                IMPDEPOSITO = 0,
                IMPVENDITE = amount,
                IMPDICHIARATO = amount,
                NUMRENDICONTAZIONE = storeDayClosure.FiscalClosureNumber
            };

        }

        public async Task<List<Movimenti>> ExportMovimentiForDocuments()
        {
            // Queried straight through XPO on the shared unitOfWork rather than through a service,
            // so related objects are reached by navigation properties during mapping.
            var docMovementsXpo = new XPQuery<Movements>(unitOfWork);
            LogHelper.LogInfo("Start exporting movements for documents: RECEIPTS, DELIVERY DOCUMENTS,  ENTRANCE GOODS ");

            try
            {
                // Taken before the queries and used as the inclusive upper bound, so the window
                // (ts, newTs] is saved exactly and nothing changed during the run is read twice.
                var newTs = DateTime.Now;
                var ts = GetTimestamp(ApiEntity.MovementsOut);

                // Base filter shared by the three queries: modified in the window, cause 90
                // excluded, and linked to a receipt, a delivery document detail or an entrance
                // detail.
                var movementsXpo = docMovementsXpo.Where(m => m.ModifyTime > ts && m.ModifyTime <= newTs && m.CauseId.CauseId != 90
                && (m.ReceiptId != null || m.DeliveryDocumentDetailsId != null || m.EntranceGoodsDeliveryDetailId != null));

                // Ordered by receipt day, store and receipt number, so the units of one receipt
                // come out together.
                var receiptMovements = await movementsXpo
                    .Where(x => x.ReceiptId != null)
                    .OrderBy(x => x.ReceiptId.Day)
                    .ThenBy(x => x.StoreId.StoreId)
                    .ThenBy(x => x.ReceiptId.ReceiptNumber)
                    .ToListAsync();

                // Only delivery documents without an ExternalCode and received after a fixed
                // cutoff date are exported.
                var ddtMovements = await movementsXpo
                    .Where(x => x.DeliveryDocumentDetailsId != null
               && x.DeliveryDocumentDetailsId.DeliveryDocumentId.ExternalCode == null
               && x.DeliveryDocumentDetailsId.DeliveryDocumentId.ReceiveTime > new DateTime(2024, 1, 1))
                    .OrderBy(x => x.DeliveryDocumentDetailsId.DeliveryDocumentId.StoreId.StoreId)
                    .ThenBy(x => x.DocumentNumber)
                    .ToListAsync();
                // The cutoff for entrances is checked on the first entrance linked to the delivery
                // document.
                var entranceMovements = await movementsXpo
                    .Where(x => x.EntranceGoodsDeliveryDetailId != null
                && x.EntranceGoodsDeliveryDetailId.DeliveryDocumentId.EntranceGoodsCollection.FirstOrDefault().ReceiveTime > new DateTime(2024, 1, 1))
                    .OrderBy(x => x.EntranceGoodsDeliveryDetailId.DeliveryDocumentId.StoreId.StoreId)
                    .ThenBy(x => x.EntranceNumber)
                    .ToListAsync();
                // Output order is deliveries, then entrances, then receipt units.
                var exportMovements = new List<Movimenti>();
                exportMovements.AddRange(ddtMovements.Select(x => MapMovementForDelivery(x)));
                exportMovements.AddRange(entranceMovements.Select(x => MapMovementForEntrance(x)));



                // Each receipt movement becomes one record per unit: quantity 3 or -3 gives three
                // records of +1 or -1, and quantity 0 gives none.
                foreach (var movement in receiptMovements)
                {
                    for (int i = 0; i < Math.Abs(movement.Quantity); i++)
                    {

                        exportMovements.Add(MapMovementForReceiptFFO(movement));

                    }

                }

                LogHelper.LogInfo("Finished exporting movements");

                SetTimestamp(ApiEntity.MovementsOut, newTs);
                return exportMovements;
            }
            catch (Exception ex)
            {
                LogHelper.LogError("Error exporting movements: " + ex.Message, ex);
                // Wraps with the same message, so callers see a plain Exception with the original
                // one as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }
        /// <summary>
        /// Maps a goods-entrance movement. The type is "BLF" when the related store is a warehouse
        /// and "TRE" otherwise, and the record is flagged as a return whose RESO key points at the
        /// originating document.
        /// </summary>
        public Movimenti MapMovementForEntrance(Movements movement)
        {
            var entranceDoc = movement.EntranceGoodsDeliveryDetailId.DeliveryDocumentId.EntranceGoodsCollection.FirstOrDefault();
            var newMov = CreateMovimentiBase(movement);
            newMov.GP_NATUREPIECEG = movement.RelatedStoreId.IsWarehouse ? "BLF" : "TRE";

            // With no ExternalCode on the delivery document, the number is the document date as yy
            // plus the entrance number padded to 6 (entrance 45 gives yy + "000045"); otherwise it
            // is the document number padded to 8. GP_NUMERO and GP_REFINTERNE share the value.
            newMov.GP_REFINTERNE = newMov.GP_NUMERO = movement.EntranceGoodsDeliveryDetailId.DeliveryDocumentId.ExternalCode == null ?
                movement.DocumentDate.Value.ToString("yy") + movement.EntranceNumber.ToString().PadLeft(6, '0') :
                movement.DocumentNumber.ToString().PadLeft(8, '0');
            // Replaces the MovementTime date set by CreateMovimentiBase with the entrance date.
            newMov.GP_DATEPIECE = movement.EntranceDate;
            // Warehouse origins leave the destination store and depot empty.
            newMov.GP_DEPOTDEST = newMov.GP_ETABLISSDEST = movement.RelatedStoreId.IsWarehouse ? string.Empty : movement.RelatedStoreId.Code;
            // Package count comes from the delivery document of the first entrance in the
            // collection.
            newMov.NUMCOLLI = entranceDoc.DeliveryDocumentId.PackageCount.ToString();
            newMov.GL_NUMLIGNE = movement.EntranceGoodsDeliveryDetailId.ExternalCode;
            // Quantity is signed by the cause and by the cause group's commercial stock sign: 5
            // units with cause sign -1 and stock sign 1 give -5.
            newMov.GL_QTEFACT = movement.Quantity * movement.CauseId.CauseSign * movement.CauseId.CauseGroupId.CommercialStockSign;

            // The line key is the detail's ExternalCode when present, otherwise the style id.
            if (movement.EntranceGoodsDeliveryDetailId.ExternalCode != null)
            {
                newMov.GL_NUMLIGNE = movement.EntranceGoodsDeliveryDetailId.ExternalCode;
            }
            else
            {
                newMov.GL_NUMLIGNE = movement.EntranceGoodsDeliveryDetailId.StyleId.StyleId.ToString();
            }
            // Every entrance record is flagged as a return.
            newMov.IS_RESO = "X";

            // Decided by the detail's ExternalCode, unlike the number above, which checks the
            // document's. Without one, the key is "BFA" or "TEM", the date as yy plus the document
            // number padded to 6, and the related store code, joined by "|". This has the same
            // shape as the type and number MapMovementForDelivery gives a document without an
            // ExternalCode.
            if (movement.EntranceGoodsDeliveryDetailId.ExternalCode != null)
            {
                newMov.RESO_KEY = movement.EntranceGoodsDeliveryDetailId.DeliveryDocumentId.ExternalCode;
                newMov.RESO_LINE = movement.EntranceGoodsDeliveryDetailId.ExternalCode;
            }
            else
            {
                var codeRef = movement.RelatedStoreId.IsWarehouse ? "BFA" : "TEM";
                newMov.RESO_KEY = codeRef + "|" + movement.DocumentDate.Value.ToString("yy") + movement.DocumentNumber.ToString().PadLeft(6, '0') + "|" + movement.RelatedStoreId.Code;
                newMov.RESO_LINE = movement.EntranceGoodsDeliveryDetailId.StyleId.StyleId.ToString();
            }
            return newMov;
        }

        /// <summary>
        /// Maps a delivery-document movement: "BFA" when the related store is a warehouse, "TEM"
        /// otherwise, with the related store as destination except for warehouses.
        /// </summary>
        public Movimenti MapMovementForDelivery(Movements movement)
        {

            var deliveryDoc = movement.DeliveryDocumentDetailsId.DeliveryDocumentId;
            var newMov = CreateMovimentiBase(movement);
            newMov.GP_NATUREPIECEG = movement.RelatedStoreId.IsWarehouse ? "BFA" : "TEM";
            newMov.GP_DEPOTDEST = newMov.GP_ETABLISSDEST = movement.RelatedStoreId.Code;
            // For "BFA" the related store is a warehouse, so the destination codes just set are
            // cleared.
            if (newMov.GP_NATUREPIECEG == "BFA" && movement.RelatedStoreId.IsWarehouse)
            {
                newMov.GP_DEPOTDEST = newMov.GP_ETABLISSDEST = string.Empty;
            }

            if (movement.DeliveryDocumentDetailsId.DeliveryDocumentId.ExternalCode == null)
            {

                // A null DocumentDate drops the year prefix, since ?. yields null and
                // concatenating null adds nothing; the number is padded to 6 digits.
                newMov.GP_REFINTERNE = newMov.GP_NUMERO = movement.DocumentDate?.ToString("yy") + movement.DocumentNumber.ToString().PadLeft(6, '0');
            }
            else
            {
                newMov.GP_REFINTERNE = newMov.GP_NUMERO = movement.DocumentNumber.PadLeft(8, '0');
            }
            // Replaces the movement time from the base with the document date.
            newMov.GP_DATEPIECE = movement.DocumentDate.Value;
            newMov.NUMCOLLI = deliveryDoc.PackageCount.ToString();

            if (movement.DeliveryDocumentDetailsId.ExternalCode != null)
            {
                newMov.GL_NUMLIGNE = movement.DeliveryDocumentDetailsId.ExternalCode;
            }
            else
            {
                newMov.GL_NUMLIGNE = movement.DeliveryDocumentDetailsId.StyleId.StyleId.ToString();
            }
            // Same sign rule as entrances, then flipped for "TEM": 4 units with cause sign -1 and
            // stock sign 1 give -4, which a "TEM" record exports as 4 and a "BFA" record keeps as
            // -4.
            newMov.GL_QTEFACT = movement.Quantity * movement.CauseId.CauseSign * movement.CauseId.CauseGroupId.CommercialStockSign;
            newMov.GL_QTEFACT *= (newMov.GP_NATUREPIECEG == "BFA" ? 1 : -1);
            return newMov;
        }

        /// <summary>
        /// Maps one unit of a receipt movement; the caller repeats it once per unit, so quantities
        /// and totals here describe one piece.
        /// </summary>
        public Movimenti MapMovementForReceiptFFO(Movements movement)
        {
            var receipt = movement.ReceiptId;
            var newMov = CreateMovimentiBase(movement);
            // Only the sign of the movement quantity is kept; the caller's loop makes up the
            // count.
            newMov.GL_QTEFACT = movement.Quantity > 0 ? 1 : -1;
            newMov.GP_NATUREPIECEG = "FFO";
            // Same yyMMdd plus 3-digit key as the invoice and payment exports, but taken from
            // receipt.Day rather than CreateTime. GP_NUMPIECE uses the store code unpadded, unlike
            // the invoice export's 5-digit padding.
            newMov.GP_NUMERO = receipt.Day.ToString("yyMMdd") + receipt.ReceiptNumber.ToString().PadLeft(3, '0');
            newMov.GP_REFINTERNE = receipt.Day.ToString("yyMMdd") + receipt.ReceiptNumber.ToString().PadLeft(3, '0');
            newMov.GP_NUMPIECE = "S" + receipt.Day.ToString("yy") + receipt.StoreId.Code + receipt.Day.ToString("MMdd") + receipt.ReceiptNumber.ToString().PadLeft(5, '0');
            newMov.GL_NUMLIGNE = movement.ReceiptRowIndex.ToString();

            // Notes longer than 12 characters give the first 12; shorter notes are kept whole.
            // Both are trimmed and stripped of CR and LF, and a missing contact or note gives an
            // empty string (the customer export uses "-" instead).
            newMov.T_EAN = movement.ReceiptId?.ContactId?.Notes?.Length > 12 ? movement.ReceiptId?.ContactId?.Notes?.Substring(0, 12).Trim().Replace("\r", String.Empty).Replace("\n", String.Empty) : movement.ReceiptId?.ContactId?.Notes?.Trim().Replace("\r", String.Empty).Replace("\n", String.Empty) ?? String.Empty;

            // Receipts without a contact fall back to the class's default code.
            newMov.GP_TIERS = receipt.ContactId != null ? receipt.ContactId.ExternalCode : defaultContactExternalCode;
            newMov.IS_RESO = receipt.TransactionSign < 0 ? "X" : "-";
            newMov.RESO_KEY = "";
            newMov.RESO_LINE = "";
            // For a return, the original sale movement is looked up by ReturnProductMovementId.
            // The key becomes "FFO|" + the original receipt's yyMMdd and 3-digit number + "|" +
            // its store code, matching that receipt's GP_NUMERO, and the line is its row index. If
            // no original is found, both stay empty.
            if (receipt.TransactionSign < 0)
            {
                var returnedMovement = unitOfWork.GetObjectByKey<Movements>(movement.ReturnProductMovementId);
                if (returnedMovement != null)
                {
                    newMov.RESO_KEY = "FFO|" + returnedMovement.ReceiptId.Day.ToString("yyMMdd") + returnedMovement.ReceiptId.ReceiptNumber.ToString().PadLeft(3, '0') + "|" + returnedMovement.ReceiptId.StoreId.Code;
                    newMov.RESO_LINE = returnedMovement.ReceiptRowIndex.ToString();
                }
            }
            // Amounts are made positive; the direction is carried by GL_QTEFACT and IS_RESO.
            // TOTIVATO and TOTNETTO equal the unit values because each record is one unit.
            // IVAUNITARIA is net times VatRate/100: net 100 at rate 22 gives 22.
            newMov.UNITARIOIVATO = Math.Abs(movement.NetUnitValueVatIncluded);
            newMov.TOTIVATO = Math.Abs(movement.NetUnitValueVatIncluded);
            newMov.UNITARIONETTO = Math.Abs(movement.NetUnitValueVatExcluded);
            newMov.TOTNETTO = Math.Abs(movement.NetUnitValueVatExcluded);
            newMov.IVAUNITARIA = Math.Abs(movement.NetUnitValueVatExcluded * Convert.ToDecimal(movement.VatRate / 100f));
            newMov.PREZZOLORDO = Math.Abs(movement.GrossUnitValueVatIncluded);
            // Sums over every movement of the receipt, each at its own VAT rate.
            newMov.IMPORTOIVA = Math.Abs(receipt.MovementsCollection.Sum(x => Convert.ToDecimal(x.VatRate / 100f) * x.NetUnitValueVatExcluded));
            // Receipt totals are signed by TransactionSign; the tax part is total times 0.22/1.22
            // rounded to 2 places, e.g. 244.00 gives 44.00.
            newMov.TOTALESCONTRINO = (decimal)movement.ReceiptId.TransactionSign * movement.ReceiptId.TotalAmount;
            newMov.TOTALEIVASCONTRINO = (decimal)movement.ReceiptId.TransactionSign * Math.Round(movement.ReceiptId.TotalAmount / 1.22M * 0.22M, 2);
            newMov.GP_FATTURA = String.IsNullOrEmpty(movement.ReceiptId.InvoiceNumber) ? "-" : "X";
            // TAXFREE is "X" only when the receipt's first invoice has a TaxFreeCode; no invoice
            // or no code gives "-".
            if (receipt.InvoicesCollection.FirstOrDefault() == null)
            {
                newMov.TAXFREE = "-";
            }
            else
            {
                newMov.TAXFREE = receipt.InvoicesCollection.FirstOrDefault()?.TaxFreeCode == null ? "-" : "X";
            }

            newMov.NUMCOLLI = "";
            newMov.ORARIOSCONTRINO = receipt.CreateTime.ToString("HH:mm:ss");
            newMov.GP_NUMZCAISSE = receipt.ZReportNumber.ToString();
            return newMov;
        }

        /// <summary>
        /// Fills the fields shared by every movement type. Amounts start from the product's
        /// B2CPrice list price, with gross and net equal and VAT fields 0; receipt units overwrite
        /// them with real values, while delivery and entrance records keep them. Price 50 and
        /// quantity 3 give TOTIVATO and TOTNETTO of 150.
        /// </summary>
        public Movimenti CreateMovimentiBase(Movements movement)
        {

            var newMov = new Movimenti
            {
                GP_ETABLISSEMENT = movement.StoreId.Code,
                GP_DEPOT = movement.StoreId.Code,
                GP_DATEPIECE = movement.MovementTime,
                GP_DEVISE = movement.CurrencyId.CurrencyId
            };
            // The first barcode of the style is used; a style with none exports a null barcode.
            var barcode = movement.StyleId.StyleBarcodesCollection.FirstOrDefault();
            newMov.GA_CODEBARRE = barcode?.Barcode;
            // Raw quantity; each of the three callers replaces it with its own signed value.
            newMov.GL_QTEFACT = movement.Quantity;
            decimal price = movement.StyleId.ProductId.B2CPrice;
            newMov.PREZZOLISTINO = price;
            newMov.UNITARIOIVATO = price;
            newMov.TOTIVATO = price * movement.Quantity; ;
            newMov.UNITARIONETTO = price;
            newMov.TOTNETTO = price * movement.Quantity;
            newMov.IVAUNITARIA = 0;
            newMov.PREZZOLORDO = 0;
            newMov.IMPORTOIVA = 0;
            newMov.TOTALESCONTRINO = 0;
            newMov.TOTALEIVASCONTRINO = 0;
            newMov.CASSA = movement.CashRegister.ToString();
            newMov.ALIQUOTA = movement.VatRate;
            // A movement without a salesman gets a null AGENTE.
            newMov.AGENTE = movement.SalesmanUserId?.UserName;
            newMov.ANNULLE = "-";
            newMov.TAXFREE = "-";
            newMov.GP_FATTURA = "-";
            newMov.GL_FAMILLETAXE1 = "NOR";
            newMov.ORARIOSCONTRINO = movement.MovementTime.ToString("HH:mm:ss");

            return newMov;
        }
    }
}
