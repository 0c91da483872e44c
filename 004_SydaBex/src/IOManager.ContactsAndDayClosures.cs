/*
 * Maps between the XPO persistent model and API DTOs for contacts, contact clusters, fidelity
 * cards, store day closures and accountant registrations, all through the class's unitOfWork
 * session. On the way in, SaveContactClustersInDb upserts clusters by code and their contact rows
 * by contact key, then commits once at the end. On the way out, the getters build LINQ or criteria
 * queries, run them by enumerating them, and copy each persistent object field by field into a
 * DTO, turning references into ids and codes. GetStoreDayClosures is the heaviest path: for each
 * closure it calls GetPreviousStoreDayClose to find where that closure's receipts begin, then runs
 * more queries for each receipt and each row. Left, ValueOrDefault and IsValidEmailAddress are
 * protected helpers for trimming text and checking email addresses.
 */
using ZalleVel.MELRATRA;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Helpers;
using SydaBex.Helpers;
using SydaBex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using static SydaBex.Models.ReceiptRowDto;
using ZalleVel.MELRATRA.Models;
using NLog;
using ZalleVel.Helpers;
using DevExpress.Data;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Upserts each cluster by Code, then upserts one detail for each listed contact and
        /// attaches it to the cluster. Nothing is saved until the single commit after the whole
        /// list has been processed.
        /// </summary>
        public async Task SaveContactClustersInDb(IList<ContactClustersDto> apiContactClusters)
        {
            // Both collections cover every cluster and every detail in the session's store, so the
            // lookups below search the full tables rather than only the rows related to the
            // current DTO.
            var xpContactClus = new XPCollection<ContactClusters>(unitOfWork);
            var xpContactClusDtls = new XPCollection<ContactClusterDetails>(unitOfWork);

            foreach (var apiContactCluseter in apiContactClusters)
            {
                // A missing code throws before the commit, so the changes already made for earlier
                // items in the list are not committed by this call.
                if (String.IsNullOrEmpty(apiContactCluseter.Code))
                {
                    throw new Exception($"Cluster Code is mandatory");
                }
                // Code is the natural key. An existing cluster with the same code is updated in
                // place; otherwise a new one is created and given that code.
                var iposContactCluster = xpContactClus.FirstOrDefault(x => x.Code == apiContactCluseter.Code);
                if (iposContactCluster == null)
                {
                    iposContactCluster = new ContactClusters(unitOfWork);
                    iposContactCluster.Code = apiContactCluseter.Code;
                }
                // These fields are overwritten on every call, even with null from the DTO, so the
                // API values always replace the stored ones.
                iposContactCluster.Name = apiContactCluseter.Name;
                iposContactCluster.Notes = apiContactCluseter.Notes;
                iposContactCluster.IsActive = apiContactCluseter.IsActive;

                foreach (var apiContactClusDtl in apiContactCluseter.ContactClusterDetails)
                {
                    // The DTO's ContactId is used as the primary key of Contacts. An unknown id
                    // stops the whole batch before the commit.
                    var contact = unitOfWork.GetObjectByKey<Contacts>(apiContactClusDtl.ContactId);
                    if (contact == null)
                    {
                        throw new Exception($"ContactId: '{apiContactClusDtl.ContactId}' not found in IPOS!");
                    }

                    // The detail is matched by contact alone, across all clusters, so a contact
                    // that already has a detail row reuses it instead of getting a second one.
                    var iposContactClusDtl = xpContactClusDtls.FirstOrDefault(x => x.ContactId.ContactId == contact.ContactId);
                    if (iposContactClusDtl == null)
                    {
                        iposContactClusDtl = new ContactClusterDetails(unitOfWork);
                        iposContactClusDtl.ContactId = contact;
                    }
                    // ContactExternalId is stored as ContactExternalCode; the other detail fields
                    // are copied as given.
                    iposContactClusDtl.ContactExternalCode = apiContactClusDtl.ContactExternalId;
                    iposContactClusDtl.IsEnabled = apiContactClusDtl.IsEnabled;
                    iposContactClusDtl.LastUpdateTime = apiContactClusDtl.LastUpdateTime;

                    // Adding the detail to the association links it to this cluster, whether the
                    // detail is new or reused.
                    iposContactCluster.ContactClusterDetailsCollection.Add(iposContactClusDtl);
                }
            }

            // One commit covers the whole batch. It is reached only when every cluster code and
            // every contact id was valid.
            await unitOfWork.CommitChangesAsync();
        }

        #region Fidelity Card

        /// <summary>
        /// Finds the card by barcode and asks the FidelityCardGetPoints stored procedure for its
        /// point balance. An unknown barcode returns 0 rather than an error.
        /// </summary>
        public int GetFidelityCardPoints(string cardBarcode)
        {
            var fidelityCard = unitOfWork.FindObject<FidelityCards>(CriteriaOperator.Parse("CardBarcode = ?", cardBarcode));
            if (fidelityCard == null)
            {
                return 0;
            }

            // The value sent as @FidelityCardId is the id of the contact who owns the card, passed
            // as a Guid input parameter.
            var spParam = new SprocParameter()
            {
                ParameterName = "@FidelityCardId",
                Value = fidelityCard.ContactId.ContactId,
                Direction = SprocParameterDirection.Input,
                DbType = DBColumnType.Guid
            };

            var resultSet = unitOfWork.ExecuteSproc("FidelityCardGetPoints", spParam);

            // Reads the first column of the first row of the first result set and casts it to int,
            // so the procedure must return that shape. A result with no rows would make this
            // indexing throw.
            return (int)resultSet.ResultSet[0].Rows[0].Values[0];
        }

        #endregion Fidelity Card

        #region Customers

        /// <summary>
        /// When contactId is given, it alone selects the contact and fromDate and storeCode are
        /// ignored. Otherwise the method returns contacts updated after fromDate, optionally only
        /// those created in the store with the given code.
        /// </summary>
        public virtual IList<ContactDto> GetCustomers(DateTime? fromDate = null, string storeCode = null, Guid? contactId = null)
        {
            IList<ContactDto> customers = new List<ContactDto>();
            IQueryable<Contacts> queryCustomers = null;
            if (contactId.HasValue)
            {
                queryCustomers = unitOfWork.Query<Contacts>().Where(x => x.ContactId == contactId);
            }
            else
            {
                // Both kinds of query are deferred: nothing is read from the database until the
                // foreach below enumerates them.
                queryCustomers = new XPQuery<Contacts>(unitOfWork).Where(x => x.LastUpdateTime > fromDate);
                if (storeCode != null)
                {
                    // Filters on the code of the store where the contact was created, not on any
                    // store the contact used later.
                    queryCustomers = queryCustomers.Where(x => x.CreateStoreId.Code == storeCode);
                }
            }

            foreach (var customer in queryCustomers)
            {
                // For a legal person the company name is kept in FirstName, so it is moved to
                // LegalPersonName and FirstName/LastName are sent as null; for a private person it
                // is the other way round. Birth dates before the year 1900 are sent as null.
                // EIDestinationCode holds either a certified email or a destination code: a value
                // containing "@" goes to EInvoiceCertifiedEmail, and any other non-null value goes
                // to EInvoiceDestinationCode.
                var dto = new ContactDto
                {
                    ContactId = customer.ContactId,
                    ExternalId = customer.ExternalCode,
                    CreateTime = customer.CreateTime,
                    ModifyTime = customer.LastUpdateTime,
                    CustomerNumber = customer.NumericId,
                    IsLegalPerson = customer.IsLegalPerson,
                    LegalPersonName = customer.IsLegalPerson ? customer.FirstName : null,
                    FirstName = !customer.IsLegalPerson ? customer.FirstName : null,
                    LastName = !customer.IsLegalPerson ? customer.LastName : null,
                    VatCode = customer.VatCode,
                    FiscalCode = customer.FiscalCode,
                    BirthDate = (customer.BirthDate.HasValue && customer.BirthDate.Value.Year >= 1900) ? customer.BirthDate : (DateTime?)null,
                    BirthCity = customer.BirthCity,
                    StreetName = customer.StreetName,
                    StreetNumber = customer.StreetNumber,
                    ApartmentNumber = customer.ApartmentNumber,
                    PostalCode = customer.PostalCode,
                    City = customer.City,
                    RegionCode = customer.RegionCode,
                    LandlinePhoneNumber = customer.Tel,
                    MobilePhoneNumber = customer.Mobile,
                    Email = customer.Email,
                    Notes = customer.Notes,
                    StoreCode = customer.CreateStoreId.Code,
                    PublicAdministrationCode = customer.PublicAdministrationCode,
                    PublicAdministrationActivationDate = customer.PublicAdministrationActivationDate,
                    EInvoiceCertifiedEmail = (customer.EIDestinationCode != null && customer.EIDestinationCode.Contains("@")) ? customer.EIDestinationCode : null,
                    EInvoiceDestinationCode = (customer.EIDestinationCode != null && !customer.EIDestinationCode.Contains("@")) ? customer.EIDestinationCode : null,
                    AuthMarketingNotifications = customer.AuthMarketingNotifications,
                    AuthMarketingAnalysis = customer.AuthMarketingAnalysis,
                    AuthSensitiveData = customer.AuthSensitiveData,
                    AuthThirdPartiesAnalysis = customer.AuthThirdPartiesAnalysis,
                    AuthSignTime = customer.PrivacySignTime
                };
                // CountryCodeISO stays unset when the contact has no country.
                if (customer.CountryId != null)
                {
                    dto.CountryCodeISO = customer.CountryId.CodeISO2;
                }
                // Only the exact values "M" and "F" are passed on. Any other stored value,
                // including lower case or empty, becomes null.
                if (customer.Gender == "M")
                {
                    dto.Gender = "M";
                }
                else if (customer.Gender == "F")
                {
                    dto.Gender = "F";
                }
                else
                {
                    dto.Gender = null; // Not declared.
                }

                customers.Add(dto);
            }
            return customers;
        }

        /// <summary>
        /// Returns the first contact whose Email equals the argument, as the database compares
        /// them, or null.
        /// </summary>
        public Contacts GetContactByEmail(string email)
        {
            return unitOfWork.FindObject<Contacts>(CriteriaOperator.Parse("Email= ?", email));
        }

        #endregion Customers

        #region Barcodes/Cards

        public Contacts GetContactByFidelityCardBarcode(string fidelityCardBarcode)
        {
            // Finds the first contact that owns any card with this barcode. Both branches below
            // return the query result unchanged, so the result is that contact or null.
            Contacts CustomerByFidelityCardBarcode = new XPQuery<Contacts>(unitOfWork).FirstOrDefault(x => x.FidelityCardsCollection.Any(card => card.CardBarcode == fidelityCardBarcode));
            if (CustomerByFidelityCardBarcode == null)
            {
                return null;
            }
            else
            {
                return CustomerByFidelityCardBarcode;
            }
        }

        /// <summary>
        /// The filter uses the owning contact's LastUpdateTime, so every card of a contact changed
        /// after ts is returned, whatever the card itself holds.
        /// </summary>
        public List<FidelityCards> GetFidelityCards(DateTime ts)
        {
            return new XPQuery<FidelityCards>(unitOfWork).Where(fc => fc.ContactId.LastUpdateTime > ts).ToList();
        }

        /// <summary>
        /// An address is valid only when, after trimming, it does not end in "." or "_", it parses
        /// as a MailAddress, and the parsed address equals the whole trimmed text. A null email
        /// throws from Trim before the try is reached.
        /// </summary>
        protected bool IsValidEmailAddress(string email)
        {
            var validEmail = email.Trim();
            if (validEmail.EndsWith(".") || validEmail.EndsWith("_"))
            {
                return false;
            }

            try
            {
                // 'MailAddress' class in dot net frame work about email validation 
                MailAddress addr = new MailAddress(email);
                return addr.Address == validEmail;
            }
            catch
            {
                // an invalid address makes the MailAddress constructor throw
                return false;
            }
        }

        #endregion Barcodes/Cards

        #region Utils

        /// <summary>
        /// Null stays null. Otherwise the value is trimmed first and then cut to maxLength
        /// characters, so "  abcdef " gives "abc" with maxLength 3 and "abcdef" with 10.
        /// </summary>
        protected string Left(string value, int maxLength)
        {
            if (value == null)
            {
                return null;
            }
            value = value.Trim();
            if (value.Length <= maxLength)
            {
                return value;
            }
            return value.Substring(0, maxLength);
        }

        /// <summary>
        /// Null or empty selects the default, but a value of only spaces does not: ValueOrDefault("
        /// ", "X", 5) trims to "" instead of returning "X". The default also goes through Left, so
        /// it is trimmed and truncated too.
        /// </summary>
        protected string ValueOrDefault(string value, string defaultValue, int maxLength)
        {
            string str = (String.IsNullOrEmpty(value)) ? defaultValue : value;
            return Left(str, maxLength);
        }

        #endregion Utils

        #region StoreDayClose

        /// <summary>
        /// Builds one DTO for each closure certified strictly between fromDate and toDate,
        /// optionally for one store only. Each DTO holds the closure's VAT totals, its money
        /// movements, the receipts of its period and its accountant registrations.
        /// </summary>
        public List<StoreDayClosureDto> GetStoreDayClosures(DateTime fromDate, DateTime toDate, int? storeId = null)
        {
            List<StoreDayClosureDto> storeDayClorureDto = new List<StoreDayClosureDto>();

            // Both bounds are exclusive, so a closure certified exactly at fromDate or toDate is
            // not returned.
            var queryStoreDayCloses = unitOfWork.Query<StoreDayCloses>().Where(x => x.CertifyTime > fromDate && x.CertifyTime < toDate);
            if (storeId != null)
            {
                queryStoreDayCloses = queryStoreDayCloses.Where(x => x.StoreId.StoreId == storeId);
            }

            // Each closure starts further queries (previous closure, receipts, rows, barcodes, row
            // discounts), so the number of queries grows with the number of closures, receipts and
            // rows.
            foreach (var sdc in queryStoreDayCloses)
            {
                var storeDayCloseDto = new StoreDayClosureDto()
                {
                    StoreDayCloseId = sdc.StoreDayCloseId,
                    StoreId = sdc.StoreId.StoreId,
                    StoreCode = sdc.StoreId.Code,
                    CashRegister = sdc.CashRegister,
                    CreateTime = sdc.CertifyTime,
                    Username = sdc.UserId.UserName,
                    Vats = new List<StoreDayClosureVats>(),
                    MoneyMovements = new List<MoneyMovementsDto>(),
                    Receipts = new List<ReceiptDto>()
                };

                // VAT lines are copied from the closure's own collection, with the VAT reference
                // reduced to its id and code.
                foreach (var vat in sdc.StoreDayCloseVatsCollection)
                {
                    var storeDayCloseVats = new StoreDayClosureVats()
                    {
                        VatId = vat.VatId.VatId,
                        VatCode = vat.VatId.Code,
                        VatRate = vat.VatRate,
                        VatValue = vat.VatValue,
                        ValueVatExcluded = vat.ValueVatExcluded,
                        ValueVatIncluded = vat.ValueVatIncluded,
                        DocumentType = vat.DocumentType,
                    };
                    storeDayCloseDto.Vats.Add(storeDayCloseVats);
                }

                // Money movements carry their cause and payment type as codes only.
                foreach (var moneyMovement in sdc.MoneyMovementsCollection)
                {
                    var moneyMovementsDto = new MoneyMovementsDto()
                    {
                        MoneyMovementId = moneyMovement.MoneyMovementId,
                        CreateTime = moneyMovement.CreateTime,
                        Amount = moneyMovement.Amount,
                        CauseCode = moneyMovement.CauseAccountantKeyId.Code,
                        PaymentTypeCode = moneyMovement.PosPaymentTypeId.Code,
                        Notes = moneyMovement.Notes
                    };
                    storeDayCloseDto.MoneyMovements.Add(moneyMovementsDto);
                }

                // A closure's period runs from the previous closure of the same store and cash
                // register up to this one. Receipts are found by time, not by a stored link to the
                // closure.
                var previousSDC = GetPreviousStoreDayClose(sdc);
                var hasPreviousSDC = previousSDC != null;
                // When there is no previous closure, this fallback value is never used by the
                // filter, because !hasPreviousSDC already makes the lower bound true.
                var previousCertifyTime = hasPreviousSDC ? previousSDC.CertifyTime : sdc.CertifyTime;

                // For example, if the previous closure was certified at 21:00 one day and this one
                // at 21:05 the next day, the receipts of this store and cash register created
                // after 21:00 and before 21:05 the next day are included. The first closure of a
                // cash register takes every earlier receipt of that register.
                foreach (var receipt in unitOfWork.Query<Receipts>()
                            .Where(x => (!hasPreviousSDC || x.CreateTime > previousCertifyTime)
                                    && x.CreateTime < sdc.CertifyTime
                                    && x.StoreId.StoreId == sdc.StoreId.StoreId
                                    && x.CashRegister == sdc.CashRegister))
                {
                    var receiptDto = new ReceiptDto()
                    {
                        ReceiptId = receipt.ReceiptId,
                        StoreId = receipt.StoreId.StoreId,
                        StoreCode = receipt.StoreId.Code,
                        CashRegister = receipt.CashRegister,
                        CreateTime = receipt.CreateTime,
                        ReceivedTime = receipt.ReceivedTime,
                        FiscalPrinterReceiptNumber = receipt.ReceiptFiscalNumber,
                        ReceiptNumber = receipt.ReceiptNumber,
                        ContactId = receipt.ContactId?.ContactId,
                        CashierUserId = receipt.CashierUserId.Oid,
                        DiscountValue = receipt.DiscountValue,
                        InvoiceContactId = receipt.InvoiceContactId?.ContactId,
                        InvoiceDate = receipt.InvoiceDate,
                        InvoiceNumber = receipt.InvoiceNumber,
                        ReceiptType = receipt.ReceiptType,
                        ApplyVat = receipt.ApplyVat,
                        AmountVatIncluded = receipt.TotalAmount,
                        TransactionSign = receipt.TransactionSign,
                        Notes = receipt.Notes,
                        FiscalPrinterSerialNumber = receipt.FiscalPrinterSN,
                        FiscalPrinterZReportNumber = receipt.ZReportNumber,
                        Rows = new List<ReceiptRowDto>(),
                        Payments = new List<ReceiptPaymentDto>(),
                        Discounts = new List<ReceiptDiscountDto>(),
                        Vats = new List<ReceiptVatDto>()
                    };
                    // Only the first linked invoice is reported; InvoiceId stays unset when the
                    // receipt has none.
                    if (receipt.InvoicesCollection.Count > 0)
                    {
                        receiptDto.InvoiceId = receipt.InvoicesCollection[0].InvoiceId;
                    }

                    // Rows come from the Movements linked to the receipt. ToList loads them into
                    // memory so the loop below can change them.
                    receiptDto.Rows = unitOfWork.Query<Movements>()
                                        .Where(m => m.ReceiptId.ReceiptId == receipt.ReceiptId)
                                        .Select(mov => new ReceiptRowDto()
                                        {
                                            ReceiptRowId = mov.MovementId,
                                            Quantity = mov.Quantity,
                                            Barcode = mov.Barcode,
                                            RowIndex = mov.ReceiptRowIndex,
                                            ProductCode = mov.StyleId.ProductId.Code,
                                            ProductId = mov.StyleId.ProductId.ProductId,
                                            StyleId = mov.StyleId.StyleId,
                                            StyleCode = mov.StyleId.Code,
                                            ProductFamilyCode = mov.StyleId.ProductId.ProductSubfamilyId.ProductFamilyId.Code,
                                            ProductSubfamilyCode = mov.StyleId.ProductId.ProductSubfamilyId.Code,
                                            GrossUnitValueVatIncluded = mov.GrossUnitValueVatIncluded,
                                            RowDiscountValue = mov.RowDiscountValue,
                                            NetRowValueVatIncluded = mov.NetRowValueVatIncluded,
                                            NetUnitValueVatExcluded = mov.NetUnitValueVatExcluded,
                                            VatCode = mov.VatId.Code,
                                            VatRate = mov.VatRate,
                                            Notes = mov.Notes
                                        }).ToList();

                    foreach (var row in receiptDto.Rows)
                    {
                        // A row barcode that is not in StyleBarcodes is replaced by the first
                        // known barcode of the row's style, or by null if the style has none.
                        if (!unitOfWork.Query<StyleBarcodes>().Any(x => x.Barcode == row.Barcode))
                        {
                            row.Barcode = unitOfWork.Query<StyleBarcodes>().FirstOrDefault(x => x.StyleId.StyleId == row.StyleId)?.Barcode;
                        }
                        // The discount code comes from the promotion when the discount has one,
                        // and from the discount cause otherwise.
                        row.Discounts = unitOfWork.Query<MovementDiscounts>()
                                        .Where(x => x.MovementId.MovementId == row.ReceiptRowId)
                                        .Select(x => new ReceiptRowDto.ReceiptRowDiscount()
                                        {
                                            ReceiptRowDiscountId = x.MovementDiscountId,
                                            DiscountCauseCode = (x.PromotionId != null) ? x.PromotionId.Code : x.DiscountCauseId.Code,
                                            DiscountValue = x.DiscountValue,
                                            DiscountPercentage = x.DiscountPercentage,
                                        }).ToList();
                    }

                    // The receipt-level Discounts and Vats stay as the empty lists created above;
                    // only Rows and Payments are filled.
                    foreach (var payment in receipt.ReceiptPaymentsCollection)
                    {
                        var receiptPayment = new ReceiptPaymentDto()
                        {
                            ReceiptPaymentId = payment.ReceiptPaymentId,
                            PaymentTypeId = payment.PosPaymentTypeId.PosPaymentTypeId,
                            PaymentTypeCode = payment.PosPaymentTypeId.Code,
                            Amount = payment.Amount,
                            VoucherCode = payment.VoucherCode
                        };
                        receiptDto.Payments.Add(receiptPayment);
                    }

                    storeDayCloseDto.Receipts.Add(receiptDto);
                }

                // Fills fewer fields than GetAccountantRegistrations: AccountantRegistrationId,
                // ContactId, CurrencyId, StoreExternalCode and CountryVatCode are not set here.
                foreach (var accountantRegistrations in sdc.AccountantRegistrationsCollection)
                {
                    var accountantRegistrationsDto = new AccountantRegistrationDto()
                    {
                        InternalId = accountantRegistrations.AccountantRegistrationGuid,
                        CompanyId = accountantRegistrations.CompanyId.CompanyId,
                        CompanyCode = accountantRegistrations.CompanyId.Code,
                        StoreId = accountantRegistrations.StoreId.StoreId,
                        StoreCode = accountantRegistrations.StoreId.Code,
                        RegistrationNumber = accountantRegistrations.RegistrationNumber,
                        RowNumber = accountantRegistrations.RowNumber,
                        RegistrationDate = accountantRegistrations.Date,
                        AccountantCause = accountantRegistrations.AccountantCause,
                        AccountantCode = accountantRegistrations.AccountantCode,
                        DocumentNumber = accountantRegistrations.DocumentNumber,
                        DocumentDate = accountantRegistrations.DocumentDate,
                        Debit = accountantRegistrations.Debit,
                        Credit = accountantRegistrations.Credit,
                        DebitCreditSign = accountantRegistrations.DebitCreditSign,
                        ValueVatExcluded = accountantRegistrations.ValueVatExcluded,
                        VatCode = accountantRegistrations.VatCode,
                        VatRate = accountantRegistrations.VatRate,
                        VatValue = accountantRegistrations.VatValue,
                        Notes = accountantRegistrations.Notes,
                        CreateTime = accountantRegistrations.CreateTime,
                        RegistrationType = accountantRegistrations.RegistrationType,
                        TotalDocumentValue = accountantRegistrations.TotalDocumentValue,
                        TotalDocumentVatValue = accountantRegistrations.TotalDocumentVatValue
                    }; storeDayCloseDto.AccountantRegistrations.Add(accountantRegistrationsDto);
                }
                storeDayClorureDto.Add(storeDayCloseDto);
            }

            // Closures keep the order the query returned them in; no explicit sort is applied.
            return storeDayClorureDto;
        }

        /// <summary>
        /// Returns the closure of the same store and cash register with the latest CertifyTime
        /// strictly before this one, or null when there is none.
        /// </summary>
        private StoreDayCloses GetPreviousStoreDayClose(StoreDayCloses sdc)
        {
            // Take(1) makes the database return at most one row. A closure with exactly the same
            // CertifyTime as sdc is not treated as the previous one.
            return new XPQuery<StoreDayCloses>(unitOfWork)
                                            .Where(x => x.CertifyTime < sdc.CertifyTime
                                                    && x.StoreId.StoreId == sdc.StoreId.StoreId
                                                    && x.CashRegister == sdc.CashRegister)
                                            .OrderByDescending(x => x.CertifyTime)
                                            .Take(1)
                                            .FirstOrDefault();
        }

        /// <summary>
        /// Entries with DocumentDate on or after fromDate are returned, optionally narrowed by
        /// store.
        /// </summary>
        public IList<AccountantRegistrationDto> GetAccountantRegistrations(DateTime fromDate, int? storeId = null)
        {
            IList<AccountantRegistrationDto> accountantRegistrationsDto = new List<AccountantRegistrationDto>();
            // The lower bound is inclusive here, unlike the exclusive bounds used in
            // GetStoreDayClosures.
            var queryAccountantRegistrations = new XPQuery<AccountantRegistrations>(unitOfWork)
                                                    .Where(x => x.DocumentDate >= fromDate);
            if (storeId != null)
            {
                queryAccountantRegistrations = queryAccountantRegistrations.Where(x => x.StoreId.StoreId == storeId);
            }
            // Sorting by document date, then store, registration number and row number keeps the
            // rows of one registration together and in row order.
            queryAccountantRegistrations = queryAccountantRegistrations
                                                .OrderBy(x => x.DocumentDate)
                                                .ThenBy(x => x.StoreId)
                                                .ThenBy(x => x.RegistrationNumber)
                                                .ThenBy(x => x.RowNumber);
            foreach (var ara in queryAccountantRegistrations)
            {
                // CurrencyId is read through the store, its country and that country's currency,
                // so each of those references must be set. CountryVatCode gets the same value as
                // VatCode.
                var accountantRegistrationDto = new AccountantRegistrationDto()
                {
                    InternalId = ara.AccountantRegistrationGuid,
                    AccountantRegistrationId = ara.AccountantRegistrationId,
                    CompanyId = ara.CompanyId.CompanyId,
                    CompanyCode = ara.CompanyId.Code,
                    StoreId = ara.StoreId.StoreId,
                    StoreCode = ara.StoreId.Code,
                    RegistrationNumber = ara.RegistrationNumber,
                    RowNumber = ara.RowNumber,
                    RegistrationDate = ara.Date,
                    AccountantCause = ara.AccountantCause,
                    AccountantCode = ara.AccountantCode,
                    DocumentNumber = ara.DocumentNumber,
                    DocumentDate = ara.DocumentDate,
                    Debit = ara.Debit,
                    Credit = ara.Credit,
                    DebitCreditSign = ara.DebitCreditSign,
                    ValueVatExcluded = ara.ValueVatExcluded,
                    VatCode = ara.VatCode,
                    VatRate = ara.VatRate,
                    VatValue = ara.VatValue,
                    Notes = ara.Notes,
                    CreateTime = ara.CreateTime,
                    RegistrationType = ara.RegistrationType,
                    TotalDocumentValue = ara.TotalDocumentValue,
                    TotalDocumentVatValue = ara.TotalDocumentVatValue,
                    CurrencyId = ara.StoreId.CountryId.CurrencyId.CurrencyId,
                    StoreExternalCode = ara.StoreId.ExternalCode,
                    CountryVatCode = ara.VatCode
                };
                // ContactId stays unset when the registration has no contact.
                if (ara.ContactId != null)
                {
                    accountantRegistrationDto.ContactId = ara.ContactId.ContactId;
                }
                accountantRegistrationsDto.Add(accountantRegistrationDto);
            }
            // The result is a fully built list, so the query has finished running before the
            // caller receives it.
            return accountantRegistrationsDto;
        }

        #endregion StoreDayClore
    }
}
