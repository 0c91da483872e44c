/*
 * Connects an external system with the XPO data model for stock, catalog lookups, key mappings and
 * customer contacts, using the class's shared unitOfWork everywhere except the batch customer
 * import. Stock figures come two ways: raw SQL over StyleStockView joined to stores, and a LINQ
 * sum over MovementAggregates rows weighted by each cause group's sign, both limited to the
 * current year. Barcodes, styles and products are resolved through StyleBarcodes, and ExportData
 * rows map internal keys to external ones and back for each export type. Customer DTOs are
 * validated, matched to an existing Contacts row or created as new ones, then overwritten field by
 * field and saved, either in a loop on a private Session or one at a time.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using System;
using DevExpress.Data.Filtering;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo.DB;
using System.Dynamic;
using Microsoft.Extensions.Configuration;
using System.Drawing;
using System.Net.Mail;
using MailKit.Net.Smtp;
using MimeKit;
using MailKit.Security;
using System.Threading.Tasks;
using SydaBex.Warehouses;
using System.Xml.Serialization;
using Microsoft.Extensions.Configuration.Json;
using Microsoft.Extensions.Configuration.EnvironmentVariables;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Builds a new DeliveryDocuments header in unitOfWork from the DTO and the two resolved
        /// stores, with a fresh Guid key and DepartDate set to the local clock at call time. Save
        /// is not called here; the object is only constructed and returned.
        /// </summary>
        DeliveryDocuments CreateDocumentHeader(DeliveryDocumentDto ddt, Stores sourceStore, Stores destStore)
        {
            // The fallback cause depends on the destination store's company: company id 1 gets the
            // Causes row with key 8 and any other company the row with key 4. Only one of the two
            // key lookups runs, and destStore and its CompanyId must be non-null for this line to
            // work.
            Causes defaultCause = destStore.CompanyId.CompanyId == 1 ? unitOfWork.GetObjectByKey<Causes>(8) : unitOfWork.GetObjectByKey<Causes>(4);
            // A cause whose ExternalCode matches the DTO takes precedence; when none matches, the
            // company-based default above is used.
            Causes cause = unitOfWork.FindObject<Causes>(CriteriaOperator.Parse("ExternalCode = ?", ddt.CauseExternalId));
            if (cause == null) cause = defaultCause;


            // CarrierId is looked up by Code and stays null when no carrier matches; CertifyTime
            // starts out null.
            DeliveryDocuments docHeader = new DeliveryDocuments(unitOfWork)
            {
                DeliveryDocumentId = Guid.NewGuid(),
                CertifyTime = null,
                ExternalCode = ddt.ExternalId,
                StoreId = sourceStore,
                DestinationStoreId = destStore,
                DocumentTypeId = 1,
                CauseId = cause,
                PackageCount = ddt.PackageCount,
                CreateTime = ddt.DocumentDate,
                Discount = ddt.Discount,
                DepartDate = DateTime.Now,
                Notes = ddt.Notes,
                CarrierId = unitOfWork.FindObject<Carriers>(CriteriaOperator.Parse("Code=?", ddt.CarrierCode))
            };

            // DocumentNumber is set only when the DTO value parses as an Int32, and then in
            // normalized form: "00123" is stored as "123", while "A-12" or a value above
            // 2147483647 leaves the property unset.
            int num;
            if (Int32.TryParse(ddt.DocumentNumber, out num))
                docHeader.DocumentNumber = num.ToString();

            return docHeader;
        }

        /// <summary>
        /// Get style object for the input values
        /// if barcode is not empty, get the style corresponding to barcode value
        /// otherwise search for Product, Color, Size tuplet
        /// </summary>
        Styles GetStyle(string barcode, string productCode, string colorCode, string sizeCode)
        {
            // style stays null unless one of the lookups below finds a row; the final check turns
            // that case into an exception that carries all three codes.
            Styles style = null;

            // Get style from barcode, if present
            if (barcode != null)
                style = unitOfWork.FindObject<StyleBarcodes>(CriteriaOperator.Parse("Barcode=?", barcode))?.StyleId;

            // ...otherwise Product/Color/Size tuplet is required
            if (style == null)
            {
                // The product is required whenever the barcode path gave nothing, whether barcode
                // was null, no StyleBarcodes row matched, or the matching row had no style.
                Products product = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("Code=?", productCode));
                // A missing product is reported through RaiseEntityNotExists, naming the entity
                // kind and the code searched.
                if (product == null) RaiseEntityNotExists("Product", productCode);


                // The exact match needs both the color and the size code; if either is null the
                // default size and color branch is used, and the other code is ignored.
                if (colorCode != null && sizeCode != null)
                {
                    Sizes size = unitOfWork.FindObject<Sizes>(CriteriaOperator.Parse("Code=?", sizeCode));
                    if (size == null) RaiseEntityNotExists("Size", sizeCode);

                    Colors color = unitOfWork.FindObject<Colors>(CriteriaOperator.Parse("Code=?", colorCode));
                    if (color == null) RaiseEntityNotExists("Color", colorCode);

                    // Matches the exact Product, Size and Color combination by their key ids; a
                    // valid triple with no style row leaves style null.
                    style = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("ProductId = ? AND SizeId = ? AND ColorId = ?", product.ProductId, size.SizeId, color.ColorId));

                }
                else
                {
                    // Searching for the style with default size and color
                    style = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("ProductId = ? AND SizeId = ? AND ColorId = ?", product.ProductId, defaultSize, defaultColor));
                    // When no style exists for the default size and color, the first style in the
                    // product's StylesCollection is used.
                    if (style == null) style = product.StylesCollection[0];
                }

                // Reached only with a null style on the product path; the message lists the
                // product, color and size codes as received.
                if (style == null) throw new Exception($"No exportData found for this row: Product: {productCode} Color: {colorCode}, Size: {sizeCode}.");
            }
            return style;
        }

        /// <summary>
        /// Returns one store's current-year stock rows whose ModifyTime is strictly later than ts,
        /// each with style id, store id, store code, available quantity and modification time.
        /// </summary>
        public async Task<List<StyleStock>> GetStyleStocks(int storeId, DateTime ts)
        {
            // @p0 and @p1 are bound by position to storeId and ts in the call below. The year
            // filter uses the database server's clock through GETDATE, and the 1=1 term lets every
            // real condition begin with AND.
            string SQL = @"select 
	                SSV.StyleId, 
                    S.StoreId,
	                S.Code, 
	                SSV.AvailableStockQuantity,
                    SSV.ModifyTime
                from StyleStockView SSV
                    join stores S
                on S.StoreId = SSV.StoreId
                WHERE 
	                1=1
	                AND Year = YEAR(GETDATE())
	                AND S.StoreId = @p0
	                AND ModifyTime > @p1";

            // Awaits the query and turns the result into a List for the caller.
            return (await unitOfWork.GetObjectsFromQueryAsync<StyleStock>(SQL, storeId, ts)).ToList();

        }


        /// <summary>
        /// Computes available stock per store for the style behind one barcode, for the current
        /// calendar year. An unknown barcode yields an empty list, and a null storeCode means every
        /// store that has movement rows for the style this year.
        /// </summary>
        public List<StockDto> GetStockbyBarcode(string barcode, string storeCode)
        {
            List<StockDto> stocks = new List<StockDto>();
            // XPQuery builds LINQ queries that XPO runs against MovementAggregates; the same query
            // root is reused for the per-store sums below.
            XPQuery<MovementAggregates> aggregateView = new XPQuery<MovementAggregates>(unitOfWork);

            List<MovementAggregates> storeList = new List<MovementAggregates>();
            StyleBarcodes styleBarcode = unitOfWork.FindObject<StyleBarcodes>(CriteriaOperator.Parse("Barcode=?", barcode));
            if (styleBarcode == null) return stocks;
            if (storeCode == null)
            {
                // Grouping by store and taking the first row of each group gives one
                // representative row per store. Only its StoreId and ModifyTime are used, so the
                // reported ModifyTime is that row's value and not necessarily the latest one.
                storeList = aggregateView.Where(x => x.StyleId.StyleId == styleBarcode.StyleId.StyleId && x.Year == System.DateTime.Now.Year).GroupBy(item => item.StoreId).Select(group => group.First()).ToList();
            }
            else
            {
                // With a storeCode the filter keeps only that store, so the list holds at most one
                // entry; an unknown store code gives an empty result.
                storeList = aggregateView.Where(x => x.StyleId.StyleId == styleBarcode.StyleId.StyleId && x.StoreId.Code == storeCode && x.Year == System.DateTime.Now.Year).GroupBy(item => item.StoreId).Select(group => group.First()).ToList();
            }


            foreach (MovementAggregates item in storeList)
            {
                StockDto stock = new StockDto() { StoreCode = item.StoreId.Code, Barcode = styleBarcode.Barcode, ModifyTime = item.ModifyTime };
                if (storeCode == null)
                {
                    // Each movement counts as Quantity times its cause group's AvailableStockSign.
                    // For example, rows of 10 with sign 1, 4 with sign 1 and 3 with sign -1 give
                    // 10 + 4 - 3 = 11. One sum query runs for each store.
                    stock.AvailableQuantity = aggregateView.Where(x => x.StyleId.StyleId == styleBarcode.StyleId.StyleId && x.StoreId.Code == item.StoreId.Code && x.Year == System.DateTime.Now.Year).Sum(x => x.Quantity * x.CauseGroupId.AvailableStockSign);
                }
                else
                {
                    // Here item's store already matches storeCode, so this sums the same rows the
                    // branch above would.
                    stock.AvailableQuantity = aggregateView.Where(x => x.StyleId.StyleId == styleBarcode.StyleId.StyleId && x.StoreId.Code == storeCode && x.Year == System.DateTime.Now.Year).Sum(x => x.Quantity * x.CauseGroupId.AvailableStockSign);
                }

                stocks.Add(stock);
            }
            return stocks;
        }
        /// <summary>
        /// Reads precomputed current-year stock from StyleStockView for rows modified between
        /// fromDate and toDate, with both ends included by BETWEEN. The result can be limited to
        /// one store, and a barcode is attached to each row.
        /// </summary>
        public List<StockDto> GetStockByModifyTime(DateTime fromDate, DateTime toDate, string storeCode)
        {
            List<StockDto> stocks = new List<StockDto>();
            // The @p0 test makes storeCode optional: null lets every store through, while a value
            // keeps only that store code. @p1 and @p2 are the inclusive date bounds.
            string SQL = @"select 
	                SSV.StyleId, 
                    S.StoreId,
	                S.Code, 
	                SSV.AvailableStockQuantity,
                    SSV.ModifyTime
                from StyleStockView SSV
                    join stores S
                on S.StoreId = SSV.StoreId
                WHERE 
                    SSV.Year = YEAR(GETDATE())
	                AND  ((S.Code = @p0 AND @p0 is not null) OR @p0 is null)
	                AND SSV.ModifyTime  between @p1 and @p2";
            // Arguments bind in order to @p0, @p1 and @p2, so storeCode must come first.
            foreach (StyleStock item in unitOfWork.GetObjectsFromQuery<StyleStock>(SQL, storeCode, fromDate, toDate))
            {
                StockDto stock = new StockDto()
                {
                    AvailableQuantity = (int)item.AvailableStockQuantity,
                    StoreCode = item.StoreCode,
                    ModifyTime = item.ModifyTime
                };
                // A barcode lookup runs for every row. When a style has several barcodes, the
                // first one returned is used, and a style with none leaves Barcode unset.
                StyleBarcodes barcode = new XPQuery<StyleBarcodes>(unitOfWork).Where(x => x.StyleId.StyleId == item.StyleId).FirstOrDefault();
                if (barcode != null)
                {
                    stock.Barcode = barcode.Barcode;
                }

                stocks.Add(stock);
            }
            return stocks;
        }
        /// <summary>
        /// Returns products changed strictly after ts that are flagged for e-commerce, loaded
        /// asynchronously into a list.
        /// </summary>
        public async Task<List<Products>> GetModifiedProducts(DateTime ts)
        {
            return (await new XPQuery<Products>(unitOfWork).Where(x => x.ModifyTime > ts && x.IsEcommerceEnabled == true).ToListAsync());
        }
        /// <summary>
        /// Resolves a barcode to its style. It returns null both when the barcode is unknown and
        /// when its StyleBarcodes row has no style.
        /// </summary>
        public Styles GetStyleFromBarcode(string barcode)
        {
            var styleBarcode = new XPQuery<StyleBarcodes>(unitOfWork).Where(x => x.Barcode == barcode).FirstOrDefault();
            Styles style = styleBarcode?.StyleId;
            if (style == null)
            {
                return null;
            }
            return style;
        }
        /// <summary>
        /// Reverse of the barcode lookup: returns the first barcode found for the style id, or null
        /// when the style has none.
        /// </summary>
        public string GetBarcodeFromStyle(int styleId)
        {
            var styleBarcode = new XPQuery<StyleBarcodes>(unitOfWork).Where(x => x.StyleId.StyleId == styleId).FirstOrDefault();
            if (styleBarcode == null)
            {
                return null;
            }
            return styleBarcode.Barcode;
        }
        /// <summary>
        /// Maps an internal key to the external key stored in ExportData for the given export type,
        /// converting the stored string to T with Convert.ChangeType. For T = int, an ExportKey of
        /// "42" returns 42, while "A42" makes ChangeType throw a FormatException.
        /// </summary>
        public T GetExternalKey<T>(string internalKey, string objectType)
        {
            LogHelper.LogDebug("Get export Key for internal key " + internalKey + " from table ExportData");
            // Matching on both InternalKey and ExportType lets one internal key map differently
            // per export type; when several rows match, the first is used.
            ExportData exportData = unitOfWork.Query<ExportData>().FirstOrDefault(x => x.InternalKey == internalKey && x.ExportType == objectType);
            // A missing mapping is logged as an error and then thrown, so callers that expect the
            // mapping might be absent should use TryGetExternalKey.
            if (exportData == null)
            {
                LogHelper.LogError("No mapping found in ExportData for ExportType=" + objectType + " and InternalKey=" + internalKey);
                throw new Exception("No mapping found in ExportData for ExportType=" + objectType + " and InternalKey=" + internalKey);

            }
            LogHelper.LogDebug(internalKey + "  => " + exportData.ExportKey);
            return (T)Convert.ChangeType(exportData.ExportKey, typeof(T));
        }
        /// <summary>
        /// Wraps GetExternalKey: any failure, whether a missing mapping or a failed conversion to
        /// T, returns false and leaves result at default(T).
        /// </summary>
        public bool TryGetExternalKey<T>(string internalKey, string objectType, out T result)
        {
            result = default(T);
            try
            {
                result = GetExternalKey<T>(internalKey, objectType);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same pattern over GetInternalKey: false with default(T) on any exception, and true only
        /// when a mapping was found and converted.
        /// </summary>
        public bool TryGetInternalKey<T>(string externalKey, string objectType, out T result)
        {
            result = default(T);
            try
            {
                result = GetInternalKey<T>(externalKey, objectType);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inverse of GetExternalKey: finds the ExportData row by ExportKey and ExportType and
        /// converts its InternalKey string to T. When no row matches, it logs an error and throws.
        /// </summary>
        public T GetInternalKey<T>(string externalKey, string exportType)
        {
            LogHelper.LogDebug("Get InternalKey for ExportKey " + externalKey + " from table ExportData");
            ExportData exportData = unitOfWork.Query<ExportData>().FirstOrDefault(x => x.ExportKey == externalKey && x.ExportType == exportType);
            if (exportData == null)
            {
                LogHelper.LogError("No mapping found in ExportData for ExportType=" + exportType + " and ExportKey=" + externalKey);
                throw new Exception("No mapping found in ExportData for ExportType=" + exportType + " and ExportKey=" + externalKey);

            }
            LogHelper.LogDebug(externalKey + "  => " + exportData.InternalKey);
            return (T)Convert.ChangeType(exportData.InternalKey, typeof(T));
        }
        /// <summary>
        /// Looks up the ExportData row whose DocumentNumber equals lineItemId for the export type.
        /// It returns null when none exists, so unlike the key methods it never throws for a
        /// missing row.
        /// </summary>
        public ExportData GetDocumentNumber(string lineItemId, string exportType)
        {
            return unitOfWork.Query<ExportData>().FirstOrDefault(x => x.DocumentNumber == lineItemId && x.ExportType == exportType);

        }
        /// <summary>
        /// Imports a batch of contacts one at a time on its own Session instead of unitOfWork,
        /// saving each contact inside its own try block. A failure on one contact is counted and
        /// logged, and the loop then moves on to the next contact.
        /// </summary>
        public virtual void SaveCustomersInDb(IList<ContactDto> apiCustomers)
        {
            LogHelper.LogInfo($"Starting saving {apiCustomers.Count} contacts in db");
            // new Session() uses XPO's default data layer, so this method shares no loaded objects
            // or pending changes with unitOfWork.
            Session session0 = new Session();
            // Because the catch block tests the negated flag, a value of true means failures are
            // only logged and the loop continues.
            bool throwOnFirstError = true;
            int errorCount = 0;

            // Fallbacks: Stores key 1 when the DTO names no store, and the country whose CodeISO2
            // is 'IT' when the DTO gives no country code.
            Stores defaultStore = session0.GetObjectByKey<Stores>(1);
            Countries defaultCountry = session0.FindObject<Countries>(CriteriaOperator.Parse("CodeISO2='IT'"));

            // Both collections are created once before the loop and searched in memory for every
            // contact, rather than queried again per contact.
            XPCollection<Stores> storesCollection = new XPCollection<Stores>(session0);
            XPCollection<Countries> countriesCollection = new XPCollection<Countries>(session0);

            foreach (ContactDto apiCustomer in apiCustomers)
            {
                try
                {
                    // An invalid certified e-invoice email is dropped instead of failing the
                    // contact, so EIDestinationCode later falls back to EInvoiceDestinationCode.
                    if (!string.IsNullOrEmpty(apiCustomer.EInvoiceCertifiedEmail))
                        if (!IsValidEmailAddress(apiCustomer.EInvoiceCertifiedEmail))
                        {
                            LogHelper.LogInfo("Invalid format of Electronic Invoice Certified Email: " + apiCustomer.EInvoiceCertifiedEmail + " ");
                            apiCustomer.EInvoiceCertifiedEmail = null;
                        }

                    Stores notedStore = null;
                    if (!string.IsNullOrEmpty(apiCustomer.StoreCode))
                    {
                        // An unknown store code is reported through RaiseEntityNotExists with the
                        // field name, instead of quietly using the default store.
                        notedStore = storesCollection.Where(x => x.Code == apiCustomer.StoreCode).FirstOrDefault();
                        if (notedStore == null)
                        {
                            RaiseEntityNotExists("Customer.StoreCode", apiCustomer.StoreCode);
                        }
                    }
                    Countries countryFound = null;
                    if (!string.IsNullOrEmpty(apiCustomer.CountryCodeISO))
                    {
                        // The length picks the column: "IT" is matched against CodeISO2, "ITA"
                        // against CodeISO3, and any other length, such as "I", fails this contact.
                        // The comparison here is an exact, case-sensitive string match.
                        if (apiCustomer.CountryCodeISO.Length == 2)
                        {
                            countryFound = countriesCollection.Where(x => x.CodeISO2 == apiCustomer.CountryCodeISO).FirstOrDefault();
                        }
                        else if (apiCustomer.CountryCodeISO.Length == 3)
                        {
                            countryFound = countriesCollection.Where(x => x.CodeISO3 == apiCustomer.CountryCodeISO).FirstOrDefault();
                        }
                        else
                        {
                            throw new Exception("Customer.CountryCodeISO must be in ISO 3166 format (alpha-3 or alpha-2). Value=" + apiCustomer.CountryCodeISO + ", ExternalId=" + apiCustomer.ExternalId);
                        }
                        if (countryFound == null)
                        {
                            RaiseEntityNotExists("Customer.CountryCodeISO", apiCustomer.CountryCodeISO);
                        }
                    }

                    // A legal person needs LegalPersonName. A natural person missing either name
                    // is skipped by continue, without being counted as an error or logged.
                    if (apiCustomer.IsLegalPerson)
                    {
                        if (string.IsNullOrEmpty(apiCustomer.LegalPersonName))
                        {
                            throw new Exception("LegalEntityName is mandatory for legal persons");
                        }
                    }
                    else if (string.IsNullOrEmpty(apiCustomer.FirstName) || string.IsNullOrEmpty(apiCustomer.LastName))
                    {
                        continue;
                    }

                    Contacts existingRecord;
                    Guid parsedId = Guid.Empty;
                    // An ExternalId that parses as a Guid is used as the ContactId key; anything
                    // else is matched against ExternalCode.
                    if (Guid.TryParse(apiCustomer.ExternalId, out parsedId))
                        existingRecord = session0.GetObjectByKey<Contacts>(parsedId);
                    else
                        existingRecord = session0.FindObject<Contacts>(CriteriaOperator.Parse("ExternalCode=?", apiCustomer.ExternalId));

                    if (existingRecord == null)
                    {
                        // The duplicate fiscal-code check runs only for new contacts with a
                        // country code starting with "IT", which covers both "IT" and "ITA"; a
                        // missing code counts as the default "IT". Legal and natural persons may
                        // share a fiscal code.
                        if (!string.IsNullOrEmpty(apiCustomer.FiscalCode))
                            if ((apiCustomer.CountryCodeISO ?? "IT").StartsWith("IT"))
                            {
                                Contacts existingItalianRecord = (Contacts)session0.FindObject(typeof(Contacts), CriteriaOperator.Parse("FiscalCode=? and IsLegalPerson = ?", apiCustomer.FiscalCode, apiCustomer.IsLegalPerson));
                                if (existingItalianRecord != null)
                                {
                                    throw new Exception($"Error creating new contact, The Fiscal Code {apiCustomer.FiscalCode} already exists in IPOS for the contact {existingItalianRecord.ContactId} {existingItalianRecord.FirstName} {existingItalianRecord.LastName}");
                                }
                            }
                        // A new contact takes the parsed Guid as its ContactId, so the next import
                        // finds it by key. CreateTime comes from the DTO or, when absent, from the
                        // current local time.
                        existingRecord = new Contacts(session0);
                        existingRecord.CreateTime = apiCustomer.CreateTime ?? DateTime.Now;
                        if (parsedId != Guid.Empty)
                            existingRecord.ContactId = parsedId;
                    }

                    existingRecord.ExternalCode = apiCustomer.ExternalId;
                    // CustomerNumber.Value throws when the number is null, which lands in the
                    // catch block and counts as an error for this contact.
                    existingRecord.NumericId = apiCustomer.CustomerNumber.Value;
                    existingRecord.IsLegalPerson = apiCustomer.IsLegalPerson;
                    // A legal person's name goes into FirstName, and LastName is set to an empty
                    // string.
                    if (apiCustomer.IsLegalPerson)
                    {
                        existingRecord.FirstName = apiCustomer.LegalPersonName;
                        existingRecord.LastName = "";
                    }
                    else
                    {
                        existingRecord.FirstName = apiCustomer.FirstName;
                        existingRecord.LastName = apiCustomer.LastName;
                    }

                    // Only an exact "M" or "F" is kept; lowercase, empty or any other value sets
                    // Gender to null.
                    switch (apiCustomer.Gender)
                    {
                        case "M":
                            existingRecord.Gender = "M";
                            break;
                        case "F":
                            existingRecord.Gender = "F";
                            break;
                        default:
                            existingRecord.Gender = null;
                            break;
                    }

                    existingRecord.VatCode = apiCustomer.VatCode;
                    existingRecord.FiscalCode = apiCustomer.FiscalCode;
                    existingRecord.BirthDate = apiCustomer.BirthDate;
                    existingRecord.BirthCity = apiCustomer.BirthCity;
                    existingRecord.StreetName = apiCustomer.StreetName;
                    existingRecord.StreetNumber = apiCustomer.StreetNumber;
                    existingRecord.ApartmentNumber = apiCustomer.ApartmentNumber;
                    existingRecord.PostalCode = apiCustomer.PostalCode;
                    existingRecord.City = apiCustomer.City;
                    existingRecord.RegionCode = apiCustomer.RegionCode;
                    // CountryId and CreateStoreId fall back to the defaults loaded before the loop
                    // when no code was given.
                    existingRecord.CountryId = countryFound ?? defaultCountry;
                    existingRecord.Tel = apiCustomer.LandlinePhoneNumber;
                    existingRecord.Mobile = apiCustomer.MobilePhoneNumber;
                    existingRecord.Email = apiCustomer.Email;
                    existingRecord.Notes = apiCustomer.Notes;
                    existingRecord.CreateStoreId = notedStore ?? defaultStore;
                    existingRecord.PublicAdministrationCode = apiCustomer.PublicAdministrationCode;
                    existingRecord.PublicAdministrationActivationDate = apiCustomer.PublicAdministrationActivationDate;
                    // The certified email takes precedence over the destination code. For example,
                    // a valid certified email plus code "ABC1234" stores the email, while an
                    // invalid email, nulled above, stores "ABC1234".
                    existingRecord.EIDestinationCode = apiCustomer.EInvoiceCertifiedEmail ?? apiCustomer.EInvoiceDestinationCode;
                    // Consent flags are overwritten only when the DTO carries a value, so an
                    // omitted flag keeps what the contact already had. PrivacySignTime and the
                    // child birth dates below are always overwritten, even with null.
                    if (apiCustomer.AuthMarketingNotifications.HasValue)
                        existingRecord.AuthMarketingNotifications = apiCustomer.AuthMarketingNotifications;
                    if (apiCustomer.AuthMarketingAnalysis.HasValue)
                        existingRecord.AuthMarketingAnalysis = apiCustomer.AuthMarketingAnalysis;
                    if (apiCustomer.AuthSensitiveData.HasValue)
                        existingRecord.AuthSensitiveData = apiCustomer.AuthSensitiveData;
                    if (apiCustomer.AuthThirdPartiesAnalysis.HasValue)
                        existingRecord.AuthThirdPartiesAnalysis = apiCustomer.AuthThirdPartiesAnalysis;
                    existingRecord.PrivacySignTime = apiCustomer.AuthSignTime;
                    existingRecord.BirthDateChild1 = apiCustomer.BirthdayChild1;
                    existingRecord.BirthDateChild2 = apiCustomer.BirthdayChild2;
                    existingRecord.BirthDateChild3 = apiCustomer.BirthdayChild3;
                    // Each contact is saved inside its own try block, so a failure here affects
                    // only this contact.
                    existingRecord.Save();
                }
                catch (Exception ex)
                {
                    // Counts the failure and logs it with the contact's external id and names.
                    errorCount++;
                    LogHelper.LogError($"Could not import Customer {apiCustomer.ExternalId} {apiCustomer.FirstName} {apiCustomer.LastName}", ex);

                    // throwOnFirstError is true, so this negated test is false: the exception is
                    // not rethrown, and the loop continues with the next contact.
                    if (!throwOnFirstError)
                    {
                        LogHelper.LogError($"Stopped on first error, job canceled. Any contacts processed until now have been saved.", ex);
                        throw ex;
                    }
                }
            }
            // errorCount covers only caught failures; natural persons skipped for missing names
            // are not included.
            LogHelper.LogInfo($"Finished saving contacts (Error Count {errorCount})");
        }

        /// <summary>
        /// Imports a single contact through unitOfWork with the same validation and field mapping
        /// as the batch version, then writes the resulting ContactId back into the DTO and returns
        /// it. Unlike the batch, a natural person missing a name is not skipped, and lookups go
        /// through XPQuery instead of in-memory collections.
        /// </summary>
        public async Task<ContactDto> SaveCustomerInDb(ContactDto apiCustomer)
        {
            bool throwOnFirstError = true;
            int errorCount = 0;
            Stores defaultStore = unitOfWork.GetObjectByKey<Stores>(1);
            Countries defaultCountry = unitOfWork.FindObject<Countries>(CriteriaOperator.Parse("CodeISO2='IT'"));

            // These XPQuery objects are query roots, so each Where below runs as a query through
            // unitOfWork.
            XPQuery<Stores> storesCollection = new XPQuery<Stores>(unitOfWork);
            XPQuery<Countries> countriesCollection = new XPQuery<Countries>(unitOfWork);

            try
            {
                if (!string.IsNullOrEmpty(apiCustomer.EInvoiceCertifiedEmail))
                    if (!IsValidEmailAddress(apiCustomer.EInvoiceCertifiedEmail))
                    {
                        LogHelper.LogInfo("Invalid format of Electronic Invoice Certified Email: " + apiCustomer.EInvoiceCertifiedEmail + " ");
                        apiCustomer.EInvoiceCertifiedEmail = null;
                    }

                Stores notedStore = null;
                if (!string.IsNullOrEmpty(apiCustomer.StoreCode))
                {
                    notedStore = storesCollection.Where(x => x.Code == apiCustomer.StoreCode).FirstOrDefault();
                    if (notedStore == null)
                    {
                        RaiseEntityNotExists("Customer.StoreCode", apiCustomer.StoreCode);
                    }
                }
                Countries countryFound = null;
                if (!string.IsNullOrEmpty(apiCustomer.CountryCodeISO))
                {
                    if (apiCustomer.CountryCodeISO.Length == 2)
                    {
                        countryFound = countriesCollection.Where(x => x.CodeISO2 == apiCustomer.CountryCodeISO).FirstOrDefault();
                    }
                    else if (apiCustomer.CountryCodeISO.Length == 3)
                    {
                        countryFound = countriesCollection.Where(x => x.CodeISO3 == apiCustomer.CountryCodeISO).FirstOrDefault();
                    }
                    else
                    {
                        throw new Exception("Customer.CountryCodeISO must be in ISO 3166 format (alpha-3 or alpha-2). Value=" + apiCustomer.CountryCodeISO + ", ExternalId=" + apiCustomer.ExternalId);
                    }
                    if (countryFound == null)
                    {
                        RaiseEntityNotExists("Customer.CountryCodeISO", apiCustomer.CountryCodeISO);
                    }
                }

                if (apiCustomer.IsLegalPerson)
                {
                    if (string.IsNullOrEmpty(apiCustomer.LegalPersonName))
                    {
                        throw new Exception("LegalEntityName is mandatory for legal persons");
                    }
                }

                Contacts existingRecord;
                Guid parsedId = Guid.Empty;
                // Key resolution works as in the batch version: a Guid ExternalId is used as the
                // key, and anything else is matched on ExternalCode.
                if (Guid.TryParse(apiCustomer.ExternalId, out parsedId))
                    existingRecord = unitOfWork.GetObjectByKey<Contacts>(parsedId);
                else
                    existingRecord = unitOfWork.FindObject<Contacts>(CriteriaOperator.Parse("ExternalCode=?", apiCustomer.ExternalId));

                if (existingRecord == null)
                {
                    // Same duplicate fiscal-code guard as the batch import, applied only when a
                    // new contact is created.
                    if (!string.IsNullOrEmpty(apiCustomer.FiscalCode))
                        if ((apiCustomer.CountryCodeISO ?? "IT").StartsWith("IT"))
                        {
                            Contacts existingItalianRecord = (Contacts)unitOfWork.FindObject(typeof(Contacts), CriteriaOperator.Parse("FiscalCode=? and IsLegalPerson = ?", apiCustomer.FiscalCode, apiCustomer.IsLegalPerson));
                            if (existingItalianRecord != null)
                            {
                                throw new Exception($"Error creating new contact, The Fiscal Code {apiCustomer.FiscalCode} already exists in IPOS for the contact {existingItalianRecord.ContactId} {existingItalianRecord.FirstName} {existingItalianRecord.LastName}");
                            }
                        }
                    existingRecord = new Contacts(unitOfWork);
                    existingRecord.CreateTime = apiCustomer.CreateTime ?? DateTime.Now;
                    if (parsedId != Guid.Empty)
                        existingRecord.ContactId = parsedId;
                }

                existingRecord.ExternalCode = apiCustomer.ExternalId;
                existingRecord.NumericId = apiCustomer.CustomerNumber.Value;
                existingRecord.IsLegalPerson = apiCustomer.IsLegalPerson;
                if (apiCustomer.IsLegalPerson)
                {
                    existingRecord.FirstName = apiCustomer.LegalPersonName;
                    existingRecord.LastName = "";
                }
                else
                {
                    existingRecord.FirstName = apiCustomer.FirstName;
                    existingRecord.LastName = apiCustomer.LastName;
                }

                switch (apiCustomer.Gender)
                {
                    case "M":
                        existingRecord.Gender = "M";
                        break;
                    case "F":
                        existingRecord.Gender = "F";
                        break;
                    default:
                        existingRecord.Gender = null;
                        break;
                }

                existingRecord.VatCode = apiCustomer.VatCode;
                existingRecord.FiscalCode = apiCustomer.FiscalCode;
                existingRecord.BirthDate = apiCustomer.BirthDate;
                existingRecord.BirthCity = apiCustomer.BirthCity;
                existingRecord.StreetName = apiCustomer.StreetName;
                existingRecord.StreetNumber = apiCustomer.StreetNumber;
                existingRecord.ApartmentNumber = apiCustomer.ApartmentNumber;
                existingRecord.PostalCode = apiCustomer.PostalCode;
                existingRecord.City = apiCustomer.City;
                existingRecord.RegionCode = apiCustomer.RegionCode;
                existingRecord.CountryId = countryFound ?? defaultCountry;
                existingRecord.Tel = apiCustomer.LandlinePhoneNumber;
                existingRecord.Mobile = apiCustomer.MobilePhoneNumber;
                existingRecord.Email = apiCustomer.Email;
                existingRecord.Notes = apiCustomer.Notes;
                existingRecord.CreateStoreId = notedStore ?? defaultStore;
                existingRecord.PublicAdministrationCode = apiCustomer.PublicAdministrationCode;
                existingRecord.PublicAdministrationActivationDate = apiCustomer.PublicAdministrationActivationDate;
                existingRecord.EIDestinationCode = apiCustomer.EInvoiceCertifiedEmail ?? apiCustomer.EInvoiceDestinationCode;
                if (apiCustomer.AuthMarketingNotifications.HasValue)
                    existingRecord.AuthMarketingNotifications = apiCustomer.AuthMarketingNotifications;
                if (apiCustomer.AuthMarketingAnalysis.HasValue)
                    existingRecord.AuthMarketingAnalysis = apiCustomer.AuthMarketingAnalysis;
                if (apiCustomer.AuthSensitiveData.HasValue)
                    existingRecord.AuthSensitiveData = apiCustomer.AuthSensitiveData;
                if (apiCustomer.AuthThirdPartiesAnalysis.HasValue)
                    existingRecord.AuthThirdPartiesAnalysis = apiCustomer.AuthThirdPartiesAnalysis;
                existingRecord.PrivacySignTime = apiCustomer.AuthSignTime;
                existingRecord.BirthDateChild1 = apiCustomer.BirthdayChild1;
                existingRecord.BirthDateChild2 = apiCustomer.BirthdayChild2;
                existingRecord.BirthDateChild3 = apiCustomer.BirthdayChild3;
                existingRecord.Save();

                // Copies the contact's key into the DTO so the caller learns which record was
                // written.
                apiCustomer.ContactId = existingRecord.ContactId;
            }
            catch (Exception ex)
            {
                errorCount++;
                LogHelper.LogError($"Could not import Customer {apiCustomer.ExternalId} {apiCustomer.FirstName} {apiCustomer.LastName}", ex);

                // throwOnFirstError is true, so any failure is logged twice and rethrown to the
                // caller; the closing log and return below run only on success.
                if (throwOnFirstError)
                {
                    LogHelper.LogError($"Stopped on first error, job canceled. Any contacts processed until now have been saved.", ex);
                    throw ex;
                }
            }
            // Reached only when no exception occurred, so the count logged here is 0.
            LogHelper.LogInfo($"Finished saving contacts (Error Count {errorCount})");
            return apiCustomer;
        }
    }
}
