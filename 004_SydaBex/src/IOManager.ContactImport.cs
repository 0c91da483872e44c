/*
 * Imports or updates one customer contact from an API payload, together with an optional fidelity
 * card. The checks run first: the store and country are resolved, the names are required, and the
 * fidelity card type is looked up. The contact is then found by ContactId, ExternalId or Email, in
 * that order, and a new one is created only when none matches. Fields present in the payload
 * overwrite the stored values. A fidelity card is attached only when the contact has none yet, and
 * a virtual card gets its barcode from a separate transaction. One commit on the shared unitOfWork
 * saves the contact and card, and the same DTO comes back holding the final ContactId and card
 * barcode.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ZalleVel.MELRATRA;
using SydaBex.Models;

namespace SydaBex
{
    /// <summary>
    /// Holds the outcome of a delivery document check: a validity flag that starts at true, the
    /// source and destination stores and a message.
    /// </summary>
    public class DeliveryDocumentValidationResult
    {
        public bool IsDocumentValid = true;
        public Stores SourceStore;
        public Stores DestinationStore;
        public string ValidationMessage;
    }

    public partial class IOManager
    {
        public enum ApiEntity
        {
            Products,
            Families,
            Subfamilies,
            CustomersIn,
            CustomersOut,
            Vats,
            Stores,
            MoneyMovementsOut,
            AccountantRegistrationOut,
            Prices,
            DeliveryDocumentsIn,
            EntranceGoodsOut,
            MovementsOut,
            DeliveryDocumentsOut,
            PromotionsOut,
            ProductsOut,
            StoresOut,
            TransactionsOut,
            FidelityCardsOut,
            ContactClustersIn,
            StoreVisitors,
            Orders,
            FidelityPoints,
            Stocks,
            Barcodes,
            Styles,
            Vouchers,
            GiftCardAdjustment,
            VoucherMovement,
            GiftCard,
            Virgo,
            Suppliers,
            PurchaseOrders,
            PickingList,
            OrdersOut,
            OrdersIn,
            StockIn,
            DeliveryDocumentsForLogisticOut,

        }
        /// <summary>
        /// The fields an import can match an existing contact on; the trailing notes name the
        /// source for each. ImportContactFromApiDtoAsync tries them in the order ContactId,
        /// ExternalId, Email.
        /// </summary>
        public enum ContactsKeyFields
        {
            ExternalId, //IPOS-Web
            ContactId, //DmsIntegration
            Email //ExcelUpdates
        }

        public enum OrderManagedBy
        {
            Ecommerce,
            IPos
        }

        /// <summary>
        /// Builds a fidelity card owned by the given uow and returns it unsaved; it is stored only
        /// when that uow commits. Only the barcode generation runs inside the explicit transaction,
        /// which uses its own unit of work on a simple data layer created from ConnectionString.
        /// That transaction is rolled back and the error rethrown on failure, and the data-layer
        /// objects are disposed in every case.
        /// </summary>
        async Task<FidelityCards> CreateVirtualFidelityCard(UnitOfWork uow, Contacts contact, FidelityCardTypes fidelityCardType, Stores activationStore, DateTime activationTime)
        {
            FidelityCards fc = null;

            using var transactionUnitOfWork = new UnitOfWork(ProgressivesHelper.CreateSimpleDataLayer(out var disposableObjects, ConnectionString));
            try
            {
                await transactionUnitOfWork.ExplicitBeginTransactionAsync();
                // The barcode is generated from the FidelityCards table name and the card type's
                // Prefix inside the transaction, so the number is reserved under that commit.
                string fidelityCardBarcodeEAN13 = ProgressivesHelper.GenerateNewCardBarcodeEAN13(transactionUnitOfWork, nameof(FidelityCards), fidelityCardType.Prefix);
                fc = new FidelityCards(uow)
                {
                    ContactId = contact,
                    CardBarcode = fidelityCardBarcodeEAN13,
                    ActivationStoreId = activationStore,
                    ActivationTime = activationTime,
                    FidelityCardTypeId = fidelityCardType,
                    IsEnabled = true
                };
                await transactionUnitOfWork.ExplicitCommitTransactionAsync();
            }
            catch (Exception)
            {
                await transactionUnitOfWork.ExplicitRollbackTransactionAsync();
                throw;
            }
            finally
            {
                // disposableObjects is the out value from CreateSimpleDataLayer, and the null
                // check guards against that call failing before it is set.
                if (disposableObjects != null)
                    Array.ForEach(disposableObjects, (o) => o.Dispose());
            }
            return fc;
        }

        /// <summary>
        /// Use this method if we are importing a customer from DmsIntegration, dealer websites or ECommerce portals
        /// </summary>
        internal async Task<ContactDto> ImportContactFromApiDtoAsync(ContactDto apiCustomer)
        {
            {
                LogHelper.LogInfo("Starting saving contact " + apiCustomer.ExternalId + " in db");
                // Defaults for a new contact: the store with key 1 and the country whose CodeISO2
                // is IT. They apply only when the payload gives no store or country.
                var StoreDefault = this.unitOfWork.GetObjectByKey<Stores>(1);
                var CountryDefault = this.unitOfWork.FindObject<Countries>(CriteriaOperator.Parse("CodeISO2='IT'"));
                XPCollection<Stores> xpcStores = new XPCollection<Stores>(this.unitOfWork);
                XPCollection<Countries> xpcCountries = new XPCollection<Countries>(this.unitOfWork);
                try
                {
                    // A malformed certified email does not stop the import; it is logged and
                    // dropped, so it takes no part in the e-invoice choice below.
                    if (!String.IsNullOrEmpty(apiCustomer.EInvoiceCertifiedEmail) && !IsValidEmailAddress(apiCustomer.EInvoiceCertifiedEmail))
                    {
                        LogHelper.LogInfo("Invalid format of Electronic Invoice Certified Email: " + apiCustomer.EInvoiceCertifiedEmail + " ");
                        apiCustomer.EInvoiceCertifiedEmail = null;
                    }

                    //------- Contacts.CreateStoreId

                    Stores apiCustomerStore = null;
                    if (!String.IsNullOrEmpty(apiCustomer.StoreCode))
                    {
                        // The store is filtered with LINQ over the whole Stores collection, not
                        // with a criteria query. A non-empty StoreCode with no match goes to
                        // RaiseEntityNotExists.
                        apiCustomerStore = xpcStores.Where(x => x.Code == apiCustomer.StoreCode).FirstOrDefault();
                        if (apiCustomerStore == null)
                        {
                            RaiseEntityNotExists($"Customer.StoreCode", apiCustomer.StoreCode);
                        }
                    }

                    //-------

                    //------- CountryCode


                    Countries apiCustomerCountry = null;
                    if (!String.IsNullOrEmpty(apiCustomer.CountryCodeISO))
                    {
                        // The code length picks the column: "IT" is matched on CodeISO2 and "ITA"
                        // on CodeISO3. Any other length, such as "I" or "ITAL", throws at once.
                        if (apiCustomer.CountryCodeISO.Length == 2)
                            apiCustomerCountry = xpcCountries.Where(x => x.CodeISO2 == apiCustomer.CountryCodeISO).FirstOrDefault();
                        else if (apiCustomer.CountryCodeISO.Length == 3)
                            apiCustomerCountry = xpcCountries.Where(x => x.CodeISO3 == apiCustomer.CountryCodeISO).FirstOrDefault();
                        else
                            throw new Exception("Customer.CountryCodeISO must be in ISO 3166 format (alpha-3 or alpha-2). Value="+apiCustomer.CountryCodeISO + ", ExternalId="+ apiCustomer.ExternalId);

                        if (apiCustomerCountry == null)
                        {
                            RaiseEntityNotExists($"Customer.CountryCodeISO", apiCustomer.CountryCodeISO);
                        }
                    }
                    //-------
                    if (apiCustomer.IsLegalPerson)
                    {
                        // A legal person needs LegalPersonName; an individual needs both FirstName
                        // and LastName. These checks run before any contact lookup, so a failing
                        // payload changes nothing.
                        if (string.IsNullOrEmpty(apiCustomer.LegalPersonName))
                        {
                            throw new Exception("LegalEntityName is mandatory for legal persons");
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(apiCustomer.FirstName) || string.IsNullOrEmpty(apiCustomer.LastName))
                        {
                            throw new Exception("FirstName and LastName are mandatory for individual persons");
                        }
                    }

                    //------- Fidelity Card
                    FidelityCardTypes fcType = null;
                    Stores fcStore = null;
                    if (apiCustomer.FidelityCard != null)
                    {
                        // The card type is looked up by primary key. The activation store is
                        // matched on ActivationStoreCode and falls back to this.defaultStore when
                        // the code is null or matches no store.
                        fcType = this.unitOfWork.GetObjectByKey<FidelityCardTypes>(apiCustomer.FidelityCard.FidelityCardTypeId);
                        if (fcType == null)
                        {
                            RaiseEntityNotExists($"FidelityCard.FidelityCardTypeId", $"The FidelityCardType '{apiCustomer.FidelityCard.FidelityCardTypeId}' does not exist ");
                        }
                        fcStore = this.unitOfWork.FindObject<Stores>(CriteriaOperator.Parse("Code=?", apiCustomer.FidelityCard.ActivationStoreCode)) ?? this.defaultStore;
                    }

                    //-------

                    Contacts apiContact = null;
                    Guid guid = Guid.Empty;

                    //Try to find te contact in the database
                    if (apiCustomer.ContactId != null)
                    {
                        // When ContactId is set, it is used as the key for the lookup.
                        guid = apiCustomer.ContactId.Value;
                        apiContact = this.unitOfWork.GetObjectByKey<Contacts>(guid);
                    }
                    else if (!String.IsNullOrEmpty(apiCustomer.ExternalId))
                    {
                        // The key fields are exclusive, not combined. A payload with both
                        // ContactId and ExternalId is looked up only by ContactId, even when that
                        // lookup finds nothing.
                        apiContact = this.unitOfWork.FindObject<Contacts>(CriteriaOperator.Parse("ExternalCode=?", apiCustomer.ExternalId));
                    }
                    else if (!String.IsNullOrEmpty(apiCustomer.Email))
                    {
                        apiContact = this.unitOfWork.FindObject<Contacts>(CriteriaOperator.Parse("Email=?", apiCustomer.Email));
                    }
                    else
                    {
                        throw new Exception("The specified Key Field is invalid");
                    }

                    //We didn't find the contact in the database. We create a new one.
                    if (apiContact == null)
                    {
                        // The duplicate fiscal code check runs only for new contacts whose country
                        // code starts with "IT"; a missing country code counts as the default "IT".
                        if (!string.IsNullOrEmpty(apiCustomer.FiscalCode) && (apiCustomer.CountryCodeISO ?? "IT").StartsWith("IT"))
                        {
                            //check if the document already exists in IPOS but with a different external code, if the user wants to import the same contact from a different external app (like Virgo)
                            var existingFiscalCodeDocument = this.unitOfWork.FindObject<Contacts>(CriteriaOperator.Parse("FiscalCode=? and IsLegalPerson = ?", apiCustomer.FiscalCode, apiCustomer.IsLegalPerson));
                            // Example: FiscalCode present with CountryCodeISO "ITA" or null runs
                            // this check, and with "FR" it does not. Only a contact with the same
                            // IsLegalPerson value counts as a duplicate.
                            if (existingFiscalCodeDocument != null)
                            {
                                throw new Exception($"Error creating new contact, The Fiscal Code {apiCustomer.FiscalCode} already exists in IPOS for the fidelityCard {existingFiscalCodeDocument.ContactId} {existingFiscalCodeDocument.FirstName} {existingFiscalCodeDocument.LastName}");
                            }
                        }
                        // CreateTime is set only when the contact is created; a later import of an
                        // existing contact keeps the stored value.
                        apiContact = new Contacts(this.unitOfWork)
                        {
                            CreateTime = apiCustomer.CreateTime ?? DateTime.Now,
                        };

                        // A given ContactId becomes the key of the new contact, so a later import with
                        // the same ContactId finds the same record.
                        if (guid != Guid.Empty)
                        {
                            apiContact.ContactId = guid;
                        }
                        apiContact.CreateStoreId = apiCustomerStore ?? StoreDefault;
                        apiContact.CountryId = apiCustomerCountry ?? CountryDefault;
                    }



                    // These three assignments overwrite every time. ExternalCode becomes null when
                    // ExternalId is missing, and CustomerNumber must have a value because
                    // Nullable.Value throws on null.
                    apiContact.ExternalCode = apiCustomer.ExternalId;
                    apiContact.NumericId = apiCustomer.CustomerNumber.Value;
                    apiContact.IsLegalPerson = apiCustomer.IsLegalPerson;

                    if (apiCustomer.IsLegalPerson)
                    {
                        // For a legal person the legal name goes into FirstName and LastName is
                        // set to an empty string. This clears any personal surname stored earlier.
                        apiContact.FirstName = apiCustomer.LegalPersonName;
                        apiContact.LastName = "";
                        apiContact.VatCode =  apiCustomer.VatCode;
                    }
                    else
                    {
                        apiContact.FirstName = apiCustomer.FirstName;
                        apiContact.LastName = apiCustomer.LastName;
                        if (apiCustomer.BirthDate != null) apiContact.BirthDate = apiCustomer.BirthDate;
                        if (!string.IsNullOrEmpty(apiCustomer.BirthCity))
                        {
                            apiContact.BirthCity = apiCustomer.BirthCity;
                        }
                        // Only "M" and "F" are copied; any other or null Gender leaves the stored
                        // value unchanged.
                        switch (apiCustomer.Gender)
                        {
                            case "M":
                                apiContact.Gender = "M";
                                break;
                            case "F":
                                apiContact.Gender = "F";
                                break;
                        }
                    }
                    // Null or empty payload fields never clear stored data; each optional field
                    // overwrites only when it has a value.
                    if (!string.IsNullOrEmpty(apiCustomer.FiscalCode)) apiContact.FiscalCode = apiCustomer.FiscalCode;
                    if (!string.IsNullOrEmpty(apiCustomer.StreetName)) apiContact.StreetName = apiCustomer.StreetName;
                    if (!string.IsNullOrEmpty(apiCustomer.StreetNumber)) apiContact.StreetNumber = apiCustomer.StreetNumber;
                    if (!string.IsNullOrEmpty(apiCustomer.ApartmentNumber)) apiContact.ApartmentNumber = apiCustomer.ApartmentNumber;
                    if (!string.IsNullOrEmpty(apiCustomer.PostalCode)) apiContact.PostalCode = apiCustomer.PostalCode;
                    if (!string.IsNullOrEmpty(apiCustomer.City)) apiContact.City = apiCustomer.City;
                    if (!string.IsNullOrEmpty(apiCustomer.RegionCode)) apiContact.RegionCode = apiCustomer.RegionCode;
                    if (apiCustomerCountry != null) apiContact.CountryId = apiCustomerCountry;
                    if (!string.IsNullOrEmpty(apiCustomer.LandlinePhoneNumber)) apiContact.Tel = apiCustomer.LandlinePhoneNumber;
                    if (!string.IsNullOrEmpty(apiCustomer.MobilePhoneNumber)) apiContact.Mobile = apiCustomer.MobilePhoneNumber;
                    if (!string.IsNullOrEmpty(apiCustomer.Email)) apiContact.Email = apiCustomer.Email;
                    if (!string.IsNullOrEmpty(apiCustomer.Notes)) apiContact.Notes = apiCustomer.Notes;
                    if (apiCustomerStore != null) apiContact.CreateStoreId = apiCustomerStore;

                    // When present, the certified email takes precedence over the destination
                    // code, and the chosen value is written into the DTO's
                    // EInvoiceDestinationCode, which the caller receives back.
                    var electronicInoviceToSend = apiCustomer.EInvoiceCertifiedEmail ?? apiCustomer.EInvoiceDestinationCode;
                    if (!String.IsNullOrEmpty(electronicInoviceToSend))
                    {
                        apiCustomer.EInvoiceDestinationCode = electronicInoviceToSend;
                    }
                    // The consent flags are nullable, so a flag missing from the payload keeps the
                    // stored choice, while an explicit false overwrites it.
                    if (apiCustomer.AuthMarketingNotifications.HasValue) apiContact.AuthMarketingNotifications = apiCustomer.AuthMarketingNotifications;
                    if (apiCustomer.AuthMarketingAnalysis.HasValue) apiContact.AuthMarketingAnalysis = apiCustomer.AuthMarketingAnalysis;
                    if (apiCustomer.AuthSensitiveData.HasValue) apiContact.AuthSensitiveData = apiCustomer.AuthSensitiveData;
                    if (apiCustomer.AuthThirdPartiesAnalysis.HasValue) apiContact.AuthThirdPartiesAnalysis = apiCustomer.AuthThirdPartiesAnalysis;

                    if (!string.IsNullOrEmpty(apiCustomer.PublicAdministrationCode)) apiContact.PublicAdministrationCode = apiCustomer.PublicAdministrationCode;
                    if (apiCustomer.PublicAdministrationActivationDate != null) apiContact.PublicAdministrationActivationDate = apiCustomer.PublicAdministrationActivationDate;

                    if (apiCustomer.AuthSignTime != null ) apiContact.PrivacySignTime = apiCustomer.AuthSignTime;


                    //------------- FidelityCards

                    if (apiCustomer.FidelityCard != null)
                    {
                        FidelityCards fc;
                        // A card is created only for a contact without one. When cards already
                        // exist, any barcode in the payload is ignored and the first card in the
                        // collection is reported instead.
                        if (apiContact.FidelityCardsCollection.Count == 0)
                        {
                            //create virtual FC
                            if (apiCustomer.FidelityCard.CardBarcode == null)
                            {
                                // With no CardBarcode a virtual card is generated; its barcode
                                // comes from the card type prefix, and the card joins
                                // this.unitOfWork so the commit below saves it.
                                fc = await CreateVirtualFidelityCard(this.unitOfWork, apiContact, fcType, fcStore, apiCustomer.FidelityCard.ActivationTime);

                            }
                            else
                            {
                                //Check that the FC is not assigned to a different user and if not, Create FC with real barcode
                                if (this.unitOfWork.FindObject<FidelityCards>(CriteriaOperator.Parse("CardBarcode = ? AND ContactId <> ?", apiCustomer.FidelityCard.CardBarcode, apiContact)) != null)
                                {
                                    throw new Exception($"The CardBarcode {apiCustomer.FidelityCard.CardBarcode} is already assinged to a different customer, with ContactId {apiContact.ContactId}");
                                }
                                fc = new FidelityCards(this.unitOfWork)
                                {
                                    ContactId = apiContact,
                                    CardBarcode = apiCustomer.FidelityCard.CardBarcode,
                                    ActivationStoreId = fcStore,
                                    ActivationTime = apiCustomer.FidelityCard.ActivationTime,
                                    FidelityCardTypeId = fcType,
                                    IsEnabled = true,
                                };
                            }
                        }
                        else
                        {
                            fc = apiContact.FidelityCardsCollection[0];
                        }

                        // The barcode in effect, whether generated, supplied or existing, is
                        // written back into the DTO so the caller learns it.
                        apiCustomer.FidelityCard.CardBarcode = fc.CardBarcode;
                    }

                    if (apiCustomer.BirthdayChild1 != null) apiContact.BirthDateChild1 = apiCustomer.BirthdayChild1;
                    if (apiCustomer.BirthdayChild2 != null) apiContact.BirthDateChild2 = apiCustomer.BirthdayChild2;
                    if (apiCustomer.BirthdayChild3 != null) apiContact.BirthDateChild3 = apiCustomer.BirthdayChild3;

                    //END------------- FidelityCards

                    await this.unitOfWork.CommitChangesAsync();
                    LogHelper.LogInfo("Contact saved.");
                    // ContactId is read after the commit so the returned DTO carries the stored
                    // key, including one assigned to a newly created contact.
                    apiCustomer.ContactId = apiContact.ContactId;
                    return apiCustomer;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
