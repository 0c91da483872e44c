/*
 * Moves data between a Shopify store, through ShopifySharp, and the local database held by an XPO
 * UnitOfWork. Orders and customers come in; contact data, loyalty points, stock, products and gift
 * card movements go out. Run picks one job by its operation string and blocks until it ends. Most
 * jobs read a per-entity timestamp with GetTimestamp, note their own start time and store it with
 * SetTimestamp at the end, so a job that stops early repeats the same window next time. Order
 * import and stock export depend on the style-to-variant key mappings that MapStyles, MapProducts
 * and ExportProducts write.
 */
using DevExpress.Xpo;
using CyreFen.Connectors;
using CyreFen.ConnectorsServices;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using SydaBex.Services;
using SydaBex.Models.InterfaceModels;
using Newtonsoft.Json;
using ShopifySharp;
using ShopifySharp.Filters;
using ShopifySharp.Lists;
using System.Globalization;

namespace CyreFen
{
    /// <summary>
    /// Inherits from IposConnector. The unitOfWork and Partner members come from that base class
    /// chain, as do the helpers called here without a receiver: GetTimestamp, SetTimestamp,
    /// TryGetExternalKey, GetInternalKey and GetStoreSetupParameterValue. Key types such as
    /// SHPAP-Styles name the kinds of mapping between local ids and Shopify ids.
    /// </summary>
    public class ShopifyIOManager : IposConnector
    {

        /// <summary>
        /// Shopify access token from store setup. Every ShopifySharp service built here is given
        /// this token and _shpapURL.
        /// </summary>
        private readonly string _shpapApiKey;
        private readonly string _shpapURL;
        /// <summary>
        /// Code of the configured store. It is used as the create and delivery store of imported
        /// orders, and as the store code of contacts that have no store_code metafield.
        /// </summary>
        private readonly string? _shpapStoreCode;
        /// <summary>
        /// Configured store id, kept as text. It is converted with Convert.ToInt32 where a number
        /// is needed, as in the stock query.
        /// </summary>
        private readonly string? _shpapStoreId;
        /// <summary>
        /// Stays null when the setup value is empty. ConvertToCustomerDTO parses it with int.Parse,
        /// so customer import needs it set.
        /// </summary>
        private readonly string? _shpapFidelityCardTypeId;

        /// <summary>
        /// Style id of the gift card product, or 0 when not configured. Order rows whose mapped
        /// style equals it are flagged as gift cards, and MapStyles maps variants carrying this
        /// style's barcode under the GiftCard entity.
        /// </summary>
        private readonly int _shpapGiftCard;
        /// <summary>
        /// Copied onto every imported order as its voucher generator; 0 when not configured.
        /// </summary>
        private readonly int _shpapVoucherGeneratorId;
        private readonly int _shpapVoucherGeneratorNumber;
        /// <summary>
        /// Metafield keys that are read on customer import and written under the custom namespace
        /// on export. Lookups match the key only, not the namespace, and take the first metafield
        /// with that key.
        /// </summary>
        private const string META_fidelity_card = "fidelity_card";
        private const string META_loyaltyPoints = "loyalty_points";

        private const string META_loyalty_points_updated_at_time = "loyalty_points_updated_at_time";


        /// <summary>
        /// Birth dates travel as text in dd/MM/yyyy form, so 05/03/2024 is 5 March 2024.
        /// </summary>
        private const string META_birth_date_child1 = "birth_date_child1";
        private const string META_birth_date_child2 = "birth_date_child2";
        private const string META_birth_date_child3 = "birth_date_child3";
        private const string META_birthday = "birthday";


        /// <summary>
        /// Authorization flags travel as bool text. Export writes True or False, and import reads
        /// them back with bool.TryParse, which ignores case.
        /// </summary>
        private const string META_auth_marketing_analysis = "auth_marketing_analysis";
        /// <summary>
        /// Read into AuthSignTime on import. The text must match the exact pattern, or ParseExact
        /// throws.
        /// </summary>
        private const string META_privacy_signed_time = "auth_updated_at_time";

        private const string META_auth_third_parties = "auth_third_parties";

        /// <summary>
        /// On import, AuthMarketingNotifications is set when either of these two reads as true.
        /// </summary>
        private const string META_auth_marketing_notifications_sms = "auth_marketing_notification_sms";
        private const string META_auth_marketing_notifications_email = "auth_marketing_notification_email";

        /// <summary>
        /// When this metafield is absent on import, the contact gets the configured store code
        /// instead.
        /// </summary>
        private const string META_store_code = "store_code";

        public ShopifyIOManager(UnitOfWork unitOfWork, string partner) : base(unitOfWork, partner)
        {
            this.unitOfWork = unitOfWork;
            Partner = partner;
            // Each required parameter is read with FirstOrDefault(...).ParameterValue, so a
            // missing setup row throws NullReferenceException here. The catch below turns any such
            // failure into one configuration error, with the first exception kept as the inner
            // exception.
            try
            {
                _shpapApiKey = unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == "IposConnectorShopifyAccesToken").ParameterValue;
                _shpapURL = unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == "IposConnectorShopifyStoreLink").ParameterValue;
                _shpapStoreId = unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == "IposConnectorShopifyStoreID").ParameterValue;
                // A store id that isn't a number, or that matches no store, also throws and is
                // reported as the same configuration error.
                _shpapStoreCode = unitOfWork.Query<Stores>().FirstOrDefault(o => o.StoreId == Convert.ToInt32(_shpapStoreId)).Code;
                // The fidelity card type row must still exist; only an empty value is tolerated.
                if (!string.IsNullOrEmpty(unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == "IposConnectorShopifyFidelityCardTypeID").ParameterValue))
                {
                    _shpapFidelityCardTypeId = unitOfWork.Query<StoreSetup>().FirstOrDefault(o => o.ParameterName == "IposConnectorShopifyFidelityCardTypeID").ParameterValue;
                }
                // The gift card style and its voucher generator are optional. Without them no
                // order line is taken as a gift card.
                _shpapGiftCard = Convert.ToInt32(GetStoreSetupParameterValue("IposConnectorShopifyGiftCardStyleID", "0"));
                _shpapVoucherGeneratorId = Convert.ToInt32(GetStoreSetupParameterValue("IposConnectorShopifyVoucherGeneratorID", "0"));
            }
            catch (Exception ex)
            {
                throw new Exception("Check Shopify configuration, parameters are not configurated", ex);
            }
            // Sets a process-wide ShopifySharp policy, so every request made afterwards by any
            // service here is retried when Shopify rejects it for rate limiting.
            ShopifyService.SetGlobalExecutionPolicy(new RetryExecutionPolicy());
        }

        /// <summary>
        /// Each case blocks on its task with Wait, so a failure surfaces as an AggregateException
        /// that wraps the job's exception. TEST-CONNECTION makes no call of its own; reaching it
        /// means the constructor has read the configuration.
        /// </summary>
        public void Run(string operationType)
        {
            switch (operationType)
            {
                case "IMPORT-CUSTOMERS":
                    ImportCustomers().Wait();
                    break;
                case "IMPORT-ALL":
                    // Customers are imported before orders, and each order then processes its own
                    // customer again after it is saved.
                    ImportCustomers().Wait();
                    ImportOrders().Wait();
                    break;
                case "EXPORT-CUSTOMERS":
                    ExportCustomers().Wait();
                    break;
                case "EXPORT-FIDELITYPOINTS":
                    ExportFidelityPoints().Wait();
                    break;

                case "MAP-STYLES":
                    MapStyles().Wait();
                    break;
                case "EXPORT-STOCK":
                    ExportStocks().Wait();
                    break;

                case "EXPORT-PRODUCTS":
                    ExportProducts().Wait();
                    break;

                case "MAP-PRODUCTS":
                    MapProducts().Wait();
                    break;
                case "SYNC-VOUCHERS":
                    SyncVouchers().Wait();
                    break;

                case "TEST-CONNECTION":
                    break;
                default:
                    throw new Exception(
                        "OperationType not set - call this program with the operation type argument. Example: SydaBex.exe IMPORT-CUSTOMERS");
            }
        }

        #region Import Shopify Orders

        /// <summary>
        /// The order is saved before its customer is converted, so a customer that fails in
        /// ProcessCustomer still leaves the order stored.
        /// </summary>
        public async Task ImportOrder(long shopifyOrderId)
        {
            var orderService = new ShopifySharp.OrderService(_shpapURL, _shpapApiKey);
            LogHelper.LogDebug($"Download from Shopify order with the id {shopifyOrderId} ");
            var sfOrder = await orderService.GetAsync(shopifyOrderId);
            var order = ConvertToOrderDTO(sfOrder);
            var orderService2 = new SydaBex.Services.OrderService(unitOfWork);
            await orderService2.CreateUpdateAsync(order);
            // ProcessCustomer returns without saving anything when the customer lacks a first or
            // last name.
            await ProcessCustomer(sfOrder.Customer);
        }

        /// <summary>
        /// The start time is captured before the search and stored only after every order was
        /// saved, so a run that stops partway leaves the timestamp unchanged and its orders are
        /// fetched again next time.
        /// </summary>
        private async Task ImportOrders()
        {
            var startOfImport = DateTime.Now;
            var ts = GetTimestamp(ApiEntity.Orders);
            var orderService = new ShopifySharp.OrderService(_shpapURL, _shpapApiKey);

            // GetOrdersUpdatedAfter is not awaited here; reading Result blocks this thread until
            // every page has been fetched.
            var orders = GetOrdersUpdatedAfter(ts);
            foreach (var sfOrder in orders.Result)
            {
                // A new OrderService is built for each order, and all of them share the same
                // unitOfWork.
                var order = ConvertToOrderDTO(sfOrder);
                var orderService2 = new SydaBex.Services.OrderService(unitOfWork);
                await orderService2.CreateUpdateAsync(order);
                await ProcessCustomer(sfOrder.Customer);
            }

            SetTimestamp(ApiEntity.Orders, startOfImport);
        }
        #endregion

        #region Import Shopify customers
        public async Task ImportCustomer(long shopifyCustomerId)
        {
            LogHelper.LogDebug($"Dowland from Shopify Customer with the id {shopifyCustomerId} ");
            CustomerService customerService = new CustomerService(_shpapURL, _shpapApiKey);
            var customer = await customerService.GetAsync(shopifyCustomerId);
            LogHelper.LogInfo(" Customer with the email  " + customer.Email + " will be update/import in IPOS ");

            await ProcessCustomer(customer);
        }

        private async Task ImportCustomers()
        {
            var startOfImport = DateTime.Now;
            var ts = GetTimestamp(ApiEntity.CustomersIn);

            // Customers are processed one at a time, in UpdatedAt order. An exception in any of
            // them ends the run before the timestamp is stored.
            var updatedCustomers = await GetCustomersUpdatedAfter(ts);
            foreach (var customer in updatedCustomers)
            {
                await ProcessCustomer(customer);
            }

            SetTimestamp(ApiEntity.CustomersIn, startOfImport);
        }

        /// <summary>
        /// The Shopify search query uses an ISO 8601 timestamp with offset, for example
        /// updated_at:&gt;'2024-03-05T14:30:00+01:00'. Every page of results is read.
        /// Results are sorted by UpdatedAt so older changes are applied first.
        /// </summary>
        private async Task<IEnumerable<Customer>> GetCustomersUpdatedAfter(DateTime ts)
        {
            var customerService = new CustomerService(_shpapURL, _shpapApiKey);

            CustomerSearchListFilter filter = new CustomerSearchListFilter();
            filter.Query = "updated_at:>'" + ts.ToString("yyyy-MM-ddTHH:mm:sszzz") + "'";

            var result = await customerService.SearchAsync(filter);
            var customers = result.Items.ToList();
            // Each next page is requested with the filter that the previous result returns, and
            // every page is held in memory before sorting.
            while (result.HasNextPage)
            {
                result = await customerService.SearchAsync(result.GetNextPageFilter());
                customers.AddRange(result.Items);
            }

            return customers.OrderBy(x => x.UpdatedAt);
        }

        /// <summary>
        /// Returns every page of orders, sorted ascending by UpdatedAt.
        /// </summary>
        private async Task<IEnumerable<Order>> GetOrdersUpdatedAfter(DateTime ts)
        {
            var ordersService = new ShopifySharp.OrderService(_shpapURL, _shpapApiKey);

            OrderListFilter filter = new OrderListFilter();
            // The filter is on creation time, so the window selects orders created after ts.
            // Status any takes closed and cancelled orders as well as open ones.
            filter.CreatedAtMin = ts;
            filter.Status = "any";

            var result = await ordersService.ListAsync(filter);
            var resultsOrders = result.Items.ToList();
            while (result.HasNextPage)
            {
                result = await ordersService.ListAsync(result.GetNextPageFilter());
                resultsOrders.AddRange(result.Items);
            }

            return resultsOrders.OrderBy(x => x.UpdatedAt);
        }

        private async Task ProcessCustomer(Customer sfCustomer)
        {
            // Customers without a first or last name are skipped: no contact is saved and no
            // metafields are written.
            if (sfCustomer.FirstName == null || sfCustomer.LastName == null)
            {
                return; 
            }

            var metaFieldService = new MetaFieldService(_shpapURL, _shpapApiKey);

            // Metafields are read before conversion because the fidelity card, dates,
            // authorizations and store code come from them. sfCustomer.Id must have a value.
            var customerMetafields = await metaFieldService.ListAsync(sfCustomer.Id.Value, "customers");

            var customer = ConvertToCustomerDTO(sfCustomer, customerMetafields);
            LogHelper.LogDebug($"Customer has been converted in a DTO ");
            // SaveCustomerDto can clear the card barcode, and whatever barcode remains is what
            // gets written back to Shopify next.
            customer = await SaveCustomerDto(customer);
            LogHelper.LogInfo($"Customer has been saved in Database ");
            var customerId = sfCustomer.Id.Value;

            // Runs after the save, because UpdateCustomerMetaFields reads the contact back by
            // email and the point balance by barcode from the local database.
            await UpdateCustomerMetaFields(customer.FidelityCard.CardBarcode, customerId, metaFieldService, sfCustomer.Email);
            LogHelper.LogInfo($"Customer metafields  has been updated in Shopify  ..  ");
        }

        /// <summary>
        /// Keeps the incoming card barcode only when a local contact already owns it and that
        /// contact's email is empty, or equal after trimming and lower-casing. An owner email that
        /// differs only in case or surrounding spaces still matches. In every other case the
        /// barcode is set to null before saving.
        /// </summary>
        private async Task<ContactDto> SaveCustomerDto(ContactDto contactDTO)
        {
            var ContactService = new ContactService(unitOfWork);

            if (contactDTO.FidelityCard.CardBarcode != null)
            {
                var c = new IOManager(null, Partner, unitOfWork).GetContactByFidelityCardBarcode(contactDTO.FidelityCard.CardBarcode);
                if (c != null)
                {
                    if (string.IsNullOrEmpty(c.Email))
                    {
                        // The owner's email is filled in from Shopify on the contact object found
                        // by barcode; the DTO saved below is still the Shopify one.
                        c.Email = contactDTO.Email;
                    }
                    else if (c.Email.Trim().ToLower() != contactDTO.Email?.Trim().ToLower())
                        contactDTO.FidelityCard.CardBarcode = null;
                }
                else
                {
                    contactDTO.FidelityCard.CardBarcode = null;
                }
            }
            // Returns the same DTO with any barcode change applied, so the caller sees which card
            // survived.
            await ContactService.CreateUpdateAsync(contactDTO);

            return contactDTO;
        }
        #region Metafields

        /// <summary>
        /// Writes a metafield only when Shopify has none with that key whose text equals the local
        /// value, so an unchanged customer costs one list call and no writes. With a null email, as
        /// ExportFidelityPoints passes it, only the card, points and points-time part runs.
        /// </summary>
        private async Task UpdateCustomerMetaFields(string cardBarcode, long customerId, MetaFieldService metaFieldService, string email)
        {
            // Metafields are listed here rather than taken from the caller, so callers that have
            // not read them can use this too.
            var metafields = await metaFieldService.ListAsync(customerId, "customers");

            if (cardBarcode != null)
            {

                if (!metafields.Items.Where(mf => mf.Key == META_fidelity_card && mf.Value.ToString() == cardBarcode).Any())
                {
                    await UpdateFidelityCardMetaField(cardBarcode, customerId, metaFieldService);
                    LogHelper.LogDebug($"CardBarcode '{cardBarcode}' update ");
                }

                var fcService = new IOManager(null, Partner, unitOfWork);
                // The balance comes from the local fidelity card with this barcode. The Shopify
                // value is cast to long before it is compared.
                int pointsBalance = fcService.GetFidelityCardPoints(cardBarcode);
                if (!metafields.Items.Where(mf => mf.Key == META_loyaltyPoints && (long)mf.Value == pointsBalance).Any())
                {
                    await UpdateLoyaltyPointsMetaField(customerId, metaFieldService, pointsBalance);
                    LogHelper.LogDebug($"FidelityCard for '{cardBarcode}' update with '{pointsBalance}'");
                }

                // The points timestamp is rewritten when it is absent or more than five minutes
                // old. A stored 10:00 with now at 10:07 gives 7 minutes and a rewrite; now at
                // 10:03 leaves it alone. The stored text is parsed with the invariant culture, the
                // same culture used to write it.
                var fp_updated_at_time = metafields.Items.FirstOrDefault(mf => mf.Key == META_loyalty_points_updated_at_time);
                if (fp_updated_at_time != null)
                {
                    var time = DateTime.Parse((string)fp_updated_at_time.Value, System.Globalization.CultureInfo.InvariantCulture);
                    if (fp_updated_at_time == null || DateTime.Now.Subtract(time).TotalMinutes > 5)
                    {
                        await UpdateFidelityPointsUpdatedAtMetaField(customerId, metaFieldService);
                    }
                }
                else
                {
                    await UpdateFidelityPointsUpdatedAtMetaField(customerId, metaFieldService);
                    LogHelper.LogDebug($"FidelityCard for '{cardBarcode}' update at '{DateTime.Now}'");
                }

            }
            if (email != null)
            {
                // The contact is loaded by email after SaveCustomerDto has saved it, so the values
                // compared below are the saved local ones.
                var contact = await new ContactService(unitOfWork).GetByEmail(email);
                
                // Dates are compared and written as dd/MM/yyyy, the pattern
                // GetMetafieldValueAsDate parses on import, so a round trip gives back the same
                // date.
                if (contact.BirthDate != null && !metafields.Items.Where(mf => mf.Key == META_birthday && mf.Value.ToString() == contact.BirthDate?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)).Any())
                {
                    await UpdateDateMetaFields(contact.BirthDate?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), customerId, metaFieldService, META_birthday);
                    LogHelper.LogDebug($"Birth date  '{contact.BirthDate.ToString()}' update ");
                }
                
                if (contact.BirthdayChild1 != null && !metafields.Items.Where(mf => mf.Key == META_birth_date_child1 && mf.Value.ToString() == contact.BirthdayChild1?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)).Any())
                {
                    await UpdateDateMetaFields(contact.BirthdayChild1?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), customerId, metaFieldService, META_birth_date_child1);
                    LogHelper.LogDebug($"Birth date child 1 '{contact.BirthdayChild1.ToString()}' update ");
                }

                if (contact.BirthdayChild2 != null && !metafields.Items.Where(mf => mf.Key == META_birth_date_child2 && mf.Value.ToString() == contact.BirthdayChild2?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)).Any())
                {
                    await UpdateDateMetaFields(contact.BirthdayChild2?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), customerId, metaFieldService, META_birth_date_child2);
                    LogHelper.LogDebug($"Birth date child 2 '{contact.BirthdayChild2.ToString()}' update ");
                }

                if (contact.BirthdayChild3 != null && !metafields.Items.Where(mf => mf.Key == META_birth_date_child3 && mf.Value.ToString() == contact.BirthdayChild3?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)).Any())
                {
                    await UpdateDateMetaFields(contact.BirthdayChild3?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), customerId, metaFieldService, META_birth_date_child3);
                    LogHelper.LogDebug($"Birth date child 3 '{contact.BirthdayChild3.ToString()}' update ");
                }

                // A bool? prints as True or False, which bool.TryParse reads back on import.
                if (contact.AuthMarketingAnalysis != null && !metafields.Items.Where(mf => mf.Key == META_auth_marketing_analysis && mf.Value.ToString() == contact.AuthMarketingAnalysis.ToString()).Any())
                {
                    await UpdateDateMetaFields(contact.AuthMarketingAnalysis.ToString(), customerId, metaFieldService, META_auth_marketing_analysis);
                    LogHelper.LogDebug($"Authorization for marketing analysis '{contact.AuthMarketingAnalysis.ToString()}' update ");
                }

                if (contact.AuthThirdPartiesAnalysis != null && !metafields.Items.Where(mf => mf.Key == META_auth_third_parties && mf.Value.ToString() == contact.AuthThirdPartiesAnalysis.ToString()).Any())
                {
                    await UpdateDateMetaFields(contact.AuthThirdPartiesAnalysis.ToString(), customerId, metaFieldService, META_auth_third_parties);
                    LogHelper.LogDebug($"Authorization for  third parties analysis '{contact.AuthThirdPartiesAnalysis.ToString()}' update ");
                }

                // AuthSignTime is written as MM/dd/yyyy HH:mm:ss, the pattern import parses.
                if (contact.AuthSignTime != null && !metafields.Items.Where(mf => mf.Key == META_privacy_signed_time && mf.Value.ToString() == contact.AuthSignTime?.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)).Any())
                {
                    await UpdateDateMetaFields(contact.AuthSignTime?.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture), customerId, metaFieldService, META_privacy_signed_time);
                    LogHelper.LogDebug($"Authorization for  third parties analysis '{DateTime.Now.ToString()}' update ");
                }

                // The store code goes out as plain text and is compared exactly, case included.
                if (contact.StoreCode != null && !metafields.Items.Where(mf => mf.Key == META_store_code && mf.Value.ToString() == contact.StoreCode).Any())
                {
                    await UpdateStoreCodeMetafileds(contact.StoreCode, customerId, metaFieldService, META_store_code);
                    LogHelper.LogDebug($"StoreCode for the customer has been update to '{DateTime.Now.ToString()}' update ");
                }
                if (contact.AuthMarketingAnalysis != null && !metafields.Items.Where(mf => mf.Key == META_auth_marketing_notifications_sms && mf.Value.ToString() == contact.AuthMarketingAnalysis.ToString()).Any())
                {
                    await UpdateStoreCodeMetafileds(contact.AuthMarketingAnalysis.ToString(), customerId, metaFieldService, META_auth_marketing_notifications_sms);
                    LogHelper.LogDebug($"StoreCode for the customer has been update to '{DateTime.Now.ToString()}' update ");
                }
                if (contact.AuthMarketingAnalysis != null && !metafields.Items.Where(mf => mf.Key == META_auth_marketing_notifications_email && mf.Value.ToString() == contact.AuthMarketingAnalysis.ToString()).Any())
                {
                    await UpdateStoreCodeMetafileds(contact.AuthMarketingAnalysis.ToString(), customerId, metaFieldService, META_auth_marketing_notifications_email);
                    LogHelper.LogDebug($"StoreCode for the customer has been update to '{DateTime.Now.ToString()}' update ");
                }

            }

        }

        /// <summary>
        /// Creates a text metafield for the given key in the custom namespace. It is used for dates
        /// and authorization flags, which arrive already formatted.
        /// </summary>
        private static async Task UpdateDateMetaFields(string date, long customerId, MetaFieldService metaFieldService, string key)
        {
            var newMeta = new MetaField
            {
                Namespace = "custom",
                Key = key,
                Value = date,
                Type = "single_line_text_field"
            };

            await metaFieldService.CreateAsync(newMeta, customerId, "customers");
        }

        /// <summary>
        /// Same shape as UpdateDateMetaFields; used for the store code and the two notification
        /// flags.
        /// </summary>
        private static async Task UpdateStoreCodeMetafileds(string storeCode, long customerId, MetaFieldService metaFieldService, string key)
        {
            var newMeta = new MetaField
            {
                Namespace = "custom",
                Key = key,
                Value = storeCode,
                Type = "single_line_text_field"
            };

            await metaFieldService.CreateAsync(newMeta, customerId, "customers");
        }

        /// <summary>
        /// Writes the card barcode as text under the fidelity_card key.
        /// </summary>
        private static async Task UpdateFidelityCardMetaField(string cardBarcode, long customerId, MetaFieldService metaFieldService)
        {
            var newMeta = new MetaField
            {
                Namespace = "custom",
                Key = META_fidelity_card,
                Value = cardBarcode,
                Type = "single_line_text_field"
            };

            await metaFieldService.CreateAsync(newMeta, customerId, "customers");

        }

        /// <summary>
        /// Points are sent as number_integer, so they read back as a number and are compared by
        /// cast rather than as text.
        /// </summary>
        private static async Task UpdateLoyaltyPointsMetaField(long customerId, MetaFieldService metaFieldService, int pointsBalance)
        {
            var newMeta = new MetaField
            {
                Namespace = "custom",
                Key = META_loyaltyPoints,
                Value = pointsBalance,
                Type = "number_integer"
            };

            await metaFieldService.CreateAsync(newMeta, customerId, "customers");
        }

        /// <summary>
        /// The value is local time printed with the invariant culture, for example 03/05/2024
        /// 14:30:00, with no offset. UpdateCustomerMetaFields parses it back with the same culture
        /// to measure its age.
        /// </summary>
        private static async Task UpdateFidelityPointsUpdatedAtMetaField(long customerId, MetaFieldService metaFieldService)
        {
            var newMeta = new MetaField
            {
                Namespace = "custom",
                Key = META_loyalty_points_updated_at_time,
                Value = DateTime.Now.ToString(CultureInfo.InvariantCulture),
                UpdatedAt = DateTime.Now,
                Type = "single_line_text_field"
            };

            await metaFieldService.CreateAsync(newMeta, customerId, "customers");
        }



        #endregion
        /// <summary>
        /// Builds the local contact from the Shopify customer and its metafields. DefaultAddress,
        /// CreatedAt and UpdatedAt are read without null checks, so the customer must have a
        /// default address and both dates. ExternalId holds the Shopify customer id as text, which
        /// ExportCustomers later parses back to a long.
        /// </summary>
        private ContactDto ConvertToCustomerDTO(Customer sfCustomer, ListResult<MetaField> customerMetafields)
        {
            ContactDto c = new ContactDto();
            {

                c.ExternalId =  sfCustomer.Id.ToString();
                c.FirstName = sfCustomer.FirstName;
                c.LastName = sfCustomer.LastName;
                c.StreetName = sfCustomer.DefaultAddress.Address1;
                // Address2 becomes the street number, and ExportCustomers maps it back the same
                // way.
                c.StreetNumber = sfCustomer.DefaultAddress.Address2;
                c.City = sfCustomer.DefaultAddress.City;
                c.PostalCode = sfCustomer.DefaultAddress.Zip;
                c.RegionCode = sfCustomer.DefaultAddress.ProvinceCode;
                c.CountryCodeISO = sfCustomer.DefaultAddress.CountryCode;
                c.Email = sfCustomer.Email;
                c.Mobile = sfCustomer.Phone;
                // Sensitive-data authorization is always set to true, legal person to false and
                // gender to unset, whatever Shopify holds.
                c.AuthSensitiveData = true;
               
                // Either notification channel set to true is enough. Two false values, or missing
                // or unparseable ones, give false.
                if 
                    (GetMetafieldValueAsBool(META_auth_marketing_notifications_email, customerMetafields) == true ||
                     GetMetafieldValueAsBool(META_auth_marketing_notifications_sms, customerMetafields) == true)
                { 
                    c.AuthMarketingNotifications = true; 
                }
                else 
                    c.AuthMarketingNotifications = false;
                
                // Unlike notifications, these stay null when the metafield is absent or its text
                // isn't a bool.
                c.AuthMarketingAnalysis = GetMetafieldValueAsBool(META_auth_marketing_analysis, customerMetafields);
                c.AuthThirdPartiesAnalysis = GetMetafieldValueAsBool(META_auth_third_parties, customerMetafields);
                c.AuthSignTime = GetMetafieldValueAsDateTime(META_privacy_signed_time, customerMetafields);
                c.IsLegalPerson = false; 
                c.Gender = null;                                   
                c.Notes = sfCustomer.Note;
                // LocalDateTime converts Shopify's offset time to this machine's time zone.
                c.CreateTime = sfCustomer.CreatedAt.Value.LocalDateTime;
                c.ModifyTime = sfCustomer.UpdatedAt.Value.LocalDateTime;
                c.BirthDate = GetMetafieldValueAsDate(META_birthday, customerMetafields);
                c.BirthdayChild1 = GetMetafieldValueAsDate(META_birth_date_child1, customerMetafields);
                c.BirthdayChild2 = GetMetafieldValueAsDate(META_birth_date_child2, customerMetafields);
                c.BirthdayChild3 = GetMetafieldValueAsDate(META_birth_date_child3, customerMetafields);
                // ActivationStoreCode below takes this raw value, so it stays null when the
                // metafield is absent, even though StoreCode falls back to the configured store.
                string store_code = GetMetafieldValueAsString(META_store_code, customerMetafields);
                if (store_code == null)
                {
                    c.StoreCode = _shpapStoreCode;
                }
                else
                {
                    c.StoreCode = store_code;
                }
                // The card type comes from configuration and the barcode from the fidelity_card
                // metafield, which is null when absent. ActivationTime is the conversion time, not
                // a Shopify value.
                c.FidelityCard = new FidelityCardDto
                {
                    FidelityCardTypeId = int.Parse(_shpapFidelityCardTypeId),
                    CardBarcode = GetMetafieldValueAsString(META_fidelity_card, customerMetafields),
                    IsEnabled = true,
                    ActivationTime = DateTime.Now,
                    ActivationStoreCode = store_code
                };
            };
            return c;
        }

        /// <summary>
        /// Reads the first metafield with the key as MM/dd/yyyy HH:mm:ss, so 03/05/2024 14:30:00 is
        /// 5 March 2024 at 14:30. Text in any other shape makes ParseExact throw a FormatException,
        /// which propagates out of the customer's processing.
        /// </summary>
        private DateTime? GetMetafieldValueAsDateTime(string key, ListResult<MetaField> customerMetafields)
        {
            var metafield = customerMetafields.Items.FirstOrDefault(mf => mf.Key == key);
            if (metafield != null)
            {
                string dateFormat = "MM/dd/yyyy HH:mm:ss";

                return DateTime.ParseExact(metafield.Value.ToString(), dateFormat, CultureInfo.InvariantCulture);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads dd/MM/yyyy, so 05/03/2024 is 5 March 2024. Text with a time part, or in any other
        /// shape, throws a FormatException.
        /// </summary>
        private DateTime? GetMetafieldValueAsDate(string key, ListResult<MetaField> customerMetafields)
        {
            var metafield = customerMetafields.Items.FirstOrDefault(mf => mf.Key == key);
            if (metafield != null)
            {
                string dateFormat = "dd/MM/yyyy";

                return DateTime.ParseExact(metafield.Value.ToString(), dateFormat, CultureInfo.InvariantCulture);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for an absent key or a null value; otherwise returns the value's text.
        /// </summary>
        private string GetMetafieldValueAsString(string key, ListResult<MetaField> customerMetafields)
        {
            var metafield = customerMetafields.Items.FirstOrDefault(mf => mf.Key == key);
            if (metafield == null)
            {
                return null;
            }
            if (metafield.Value == null)
            {
                return null;
            }
            return metafield.Value.ToString();
        }

        /// <summary>
        /// bool.TryParse accepts true or false in any case, with surrounding spaces. Anything else,
        /// such as yes or 1, gives null, and so does an absent key.
        /// </summary>
        private bool? GetMetafieldValueAsBool(string key, ListResult<MetaField> customerMetafields)
        {
            var metafield = customerMetafields.Items.FirstOrDefault(mf => mf.Key == key);
            if (metafield == null)
            {
                return null;
            }
            if (bool.TryParse(metafield.Value.ToString(), out bool value))
            {
                return value;
            }
            else
            {
                return null;
            }

        }
        #endregion

        #region Convert to dto
        /// <summary>
        /// Maps a Shopify order, with its lines, fulfillments and refunds, into an order DTO.
        /// Customer and ShippingAddress are dereferenced without checks, so an order without a
        /// customer or a shipping address throws here. The Shopify order id serves as both external
        /// id and barcode, and every Pos permission flag is set to false.
        /// </summary>
        private OrderDto ConvertToOrderDTO(Order sfOrder)
        {

            var productService = new ProductVariantService(_shpapURL, _shpapApiKey);
            List<PaymentDTO> PaymentDto = new List<PaymentDTO>();
            OrderDto o = new OrderDto();
            {


                o.ExternalId = sfOrder.Id.ToString();
                o.Barcode = sfOrder.Id.ToString();
                o.OrderNumber = (int)sfOrder.OrderNumber;
                o.CreateTime = sfOrder.CreatedAt.Value.LocalDateTime;
                o.InvoiceContactCode = sfOrder.Customer.Id?.ToString();
                o.CreateStoreCode = _shpapStoreCode;
                o.DeliveryStoreCode = _shpapStoreCode;
                o.OrderType = "ECM";
                o.ActionType = "RVS";
                o.CurrencyCode = sfOrder.Currency;
                o.Notes = sfOrder.Note;
                // Missing Shopify totals become 0. Gross is the line items total, discount is the
                // current total discounts, and net is the current subtotal.
                o.GrossValueVatIncluded = sfOrder.TotalLineItemsPrice ?? 0;
                o.DiscountValue = sfOrder.CurrentTotalDiscounts ?? 0;
                o.NetValueVatIncluded = sfOrder.CurrentSubtotalPrice ?? 0;
                o.PosAllowAddProducts = false;
                o.PosAllowModifyContact = false;
                o.PosAllowApplyPromotions = false;
                o.PosAllowChangePrices = false;
                o.PosAllowGenerateReservation = false;
                o.VouhcerGeneratorId = _shpapVoucherGeneratorId;
                o.InvoiceContactEmail = sfOrder.Customer.Email;
                if (o.DeliveryAddressDto == null)
                {
                    o.DeliveryAddressDto = new DeliveryAddressDTO();
                    o.DeliveryAddressDto.Name = null;
                    o.DeliveryAddressDto.ExternalId = sfOrder.Id.ToString();
                    var address = sfOrder.ShippingAddress;
                    o.DeliveryAddressDto.StreetName = address.Address1;
                    // StreetNumber is left unset when Address2 is empty.
                    if (!String.IsNullOrEmpty(sfOrder.ShippingAddress.Address2))
                        o.DeliveryAddressDto.StreetNumber = address.Address2;
                    o.DeliveryAddressDto.ApartmentNumber = null;
                    o.DeliveryAddressDto.PostalCode = address.Zip;
                    o.DeliveryAddressDto.City = address.City;
                    o.DeliveryAddressDto.RegionCode = address.ProvinceCode;
                    o.DeliveryAddressDto.CountryCode = address.CountryCode;
                    o.DeliveryAddressDto.DeliveryStoreCode = null;
                    o.DeliveryAddressDto.Phone = sfOrder.Customer.Phone;
                    o.DeliveryAddressDto.ContactEmail = sfOrder.Customer.Email;
                }


                o.OrderDetailsDto = GetOrderDetailsFromLineItems(sfOrder, sfOrder.LineItems);

                // Each fulfillment carries its own detail rows, numbered as the order rows they
                // ship.
                o.FulfillmentsDto = sfOrder.Fulfillments.Select(f => new FulfillmentDto()
                {
                    FulfillmentId = f.Id.ToString(),
                    CreateTime = f.CreatedAt.Value.DateTime,
                    FulfillementOrderDetails = GetOrderDetailsFromLineItems(sfOrder, f.LineItems)
                }).ToList<FulfillmentDto>();

                // When Shopify returns no refund list, RefundsDto is left unset rather than set to
                // an empty list.
                if (sfOrder.Refunds != null)

                {
                    List<RefundsDTO> refundsDto = new List<RefundsDTO>();
                    foreach (var refund in sfOrder.Refunds)
                    {
                        RefundsDTO r = new RefundsDTO();
                        r.RefundId = refund.Id.ToString();
                        r.CreateTime = refund.CreatedAt.Value.DateTime;
                        r.RefundOrderDetails = new List<OrderDetailDTO>();
                        r.RefundOrderDetails = GetOrderDetailsFromRefunds(sfOrder, refund);

                        {
                            refundsDto.Add(r);
                        }
                    };
                    o.RefundsDto = refundsDto;

                }
                // A single payment is recorded for the current subtotal with a fixed payment type
                // code. Unlike NetValueVatIncluded above, a null subtotal throws here.
                o.OrderPaymentsDto = new List<PaymentDTO> {
                        new PaymentDTO {
                            Amount = sfOrder.CurrentSubtotalPrice.Value,
                            PaymentTypeCode = "DC1"
                        } };



            }
            return o;
        }
        /// <summary>
        /// The row number is the place (from 1) of the line among the order's lines, found by the
        /// line id, so a fulfillment's row has the number of the order row it ships. The style comes
        /// from the SHPAP-Styles mapping of the variant id, so every variant must have been mapped
        /// first (see MapStyles).
        /// </summary>
        public List<OrderDetailDTO> GetOrderDetailsFromLineItems(Order sfOrder, IEnumerable<LineItem> lineItems)
        {
            List<OrderDetailDTO> OrderDetailsDto = new List<OrderDetailDTO>();
            foreach (var li in lineItems)
            {
                OrderDetailDTO od = new OrderDetailDTO();
                // For the order's own lines this always finds the line. For fulfillment lines it
                // throws InvalidOperationException if the id isn't on the order.
                var orderLine = sfOrder.LineItems.First(l => l.Id == li.Id);
                od.RowNumber = (short)(sfOrder.LineItems.ToList().IndexOf(orderLine) + 1);
                od.Barcode = null;
                od.StyleId = GetInternalKey<int>(li.VariantId.ToString(), "SHPAP-Styles");

                if (od.StyleId == _shpapGiftCard)
                {
                    od.HasGiftCard = true;
                }
                od.StyleCode = null;
                od.ProductCode = null;
                od.ProductName = li.Name.ToString();
                // Quantity comes from the line being mapped, so a fulfillment row carries the
                // shipped quantity, while the price is per unit.
                od.Quantity = (int)li.Quantity;
                od.GrossUnitValueVatIncluded = li.Price.Value;

                // Only the first tax line is used. A line with no tax lines gets rate and value 0,
                // and VatCode is left null either way.
                if (li.TaxLines.Count() == 0)
                {
                    od.VatCode = null;
                    od.VatRate = 0;
                    od.VatValue = 0;
                }
                else
                {
                    var taxLine = li.TaxLines.First();
                    od.VatCode = null;
                    od.VatRate = taxLine.Rate ?? 0;
                    od.VatValue = taxLine.Price ?? 0;
                }

                // The allocations are the whole order line's, so a fulfillment's row takes each in
                // the share of the quantity it ships, e.g. 1 of 2 from a line with 10.00 takes 5.00.
                od.OrderDetailDiscounts = li.DiscountAllocations.
                    Select(da => new OrderDetailDiscountsDTO()
                    {

                        DiscountCauseCode = "-4",
                        DiscountValue = Math.Round(Convert.ToDecimal(da.Amount, CultureInfo.InvariantCulture) * li.Quantity.Value / orderLine.Quantity.Value, 2)

                    }).ToList();
                // For the order's own rows the ratio is 1, so the full allocation is taken. Each
                // share is rounded to cents separately, so shares can fall short of the
                // allocation: 10.00 shipped one unit at a time over three fulfillments gives 3.33
                // each, 9.99 in all.
                od.RowDiscountValue = od.OrderDetailDiscounts.Sum(x => x.DiscountValue);
                // The net row value is price times quantity, rounded to 2 decimals, minus the
                // summed discounts. For example, 19.99 × 3 = 59.97, and minus a 5.00 allocation
                // gives 54.97.
                od.NetRowValueVatIncluded = Math.Round(li.Price.Value * li.Quantity.Value, 2) - od.RowDiscountValue;
                // The order note is repeated on every row.
                od.Notes = sfOrder.Note;
                OrderDetailsDto.Add(od);
            }

            return OrderDetailsDto;
        }

        /// <summary>
        /// Same mapping as order lines, but the quantity is the refunded quantity and the price,
        /// tax and discounts come from the original line, whose order row number the row takes. A
        /// partial refund takes the line discount in the share of the refunded quantity. Gift card
        /// flags are not set here.
        /// </summary>
        public List<OrderDetailDTO> GetOrderDetailsFromRefunds(Order sfOrder, Refund refund)
        {
            List<OrderDetailDTO> OrderDetailsDto = new List<OrderDetailDTO>();
            foreach (var li in refund.RefundLineItems)
            {
                OrderDetailDTO od = new OrderDetailDTO();
                // FindIndex returns -1 when the refunded line isn't on the order, which gives row
                // number 0.
                od.RowNumber = (short)(sfOrder.LineItems.ToList().FindIndex(l => l.Id == li.LineItem.Id) + 1);
                od.Barcode = null;
                od.StyleId = GetInternalKey<int>(li.LineItem.VariantId.ToString(), "SHPAP-Styles");

                // ProductName is not set on refund rows, unlike order rows.
                od.StyleCode = null;
                od.ProductCode = null;
                od.Quantity = li.Quantity.Value;
                od.GrossUnitValueVatIncluded = li.LineItem.Price.Value;

                if (li.LineItem.TaxLines.Count() == 0)
                {
                    od.VatCode = null;
                    od.VatRate = 0;
                    od.VatValue = 0;
                }
                else
                {
                    var taxLine = li.LineItem.TaxLines.First();
                    od.VatCode = null;
                    od.VatRate = taxLine.Rate ?? 0;
                    od.VatValue = taxLine.Price ?? 0;
                }

                // Each discount of the line is taken in the share of the refunded quantity, e.g.
                // 1 of 2 refunded from a line with a 10.00 discount takes 5.00.
                od.OrderDetailDiscounts = li.LineItem.DiscountAllocations.
                    Select(da => new OrderDetailDiscountsDTO()
                    {
                        DiscountCauseCode = "-4",
                        DiscountValue = Math.Round(Convert.ToDecimal(da.Amount, CultureInfo.InvariantCulture) * li.Quantity.Value / li.LineItem.Quantity.Value, 2)

                    }).ToList();
                od.RowDiscountValue = od.OrderDetailDiscounts.Sum(x => x.DiscountValue);
                // Net is the unit price times the refunded quantity, less the refunded discount
                // share. Refunding 2 of 3 at 19.99 with a 6.00 discount gives 39.98 - 4.00 =
                // 35.98.
                od.NetRowValueVatIncluded = Math.Round(li.LineItem.Price.Value * li.Quantity.Value, 2) - od.RowDiscountValue;
                od.Notes = sfOrder.Note;

                OrderDetailsDto.Add(od);
            }

            return OrderDetailsDto;
            #endregion
        }

        #region Export Shopify customers

        /// <summary>
        /// Pushes local contacts changed between the stored timestamp and now to every Shopify
        /// customer with the same email. Names, addresses, phone, note and marketing consent are
        /// overwritten from the local contact. Contacts without an email are passed over.
        /// </summary>
        private async Task ExportCustomers()
        {
            var customerService = new CustomerService(_shpapURL, _shpapApiKey);
            var addressService = new CustomerAddressService(_shpapURL, _shpapApiKey);
            var metaFieldService = new MetaFieldService(_shpapURL, _shpapApiKey);
            var startExportTime = DateTime.Now;
            var ts = GetTimestamp(ApiEntity.CustomersOut);
            var contactSvc = new ContactService(unitOfWork);
            var dateFilter = new DateListFilter()
            {
                FromDate = ts,
                ToDate = DateTime.Now,
            };
            var iposCustomerList = await contactSvc.GetListAsync(dateFilter);
            // With no changed contacts the method returns before SetTimestamp, so the next run
            // starts from the same timestamp.
            if (iposCustomerList.Count == 0)
            {
                return;
            }

            foreach (var iposCustomer in iposCustomerList)
            {
                if (iposCustomer.Email != null)
                {
                    // More than one Shopify customer can match the email, and each one is updated
                    // the same way.
                    var listFilter = new CustomerSearchListFilter() { Query = "email:=='" + iposCustomer.Email + "'" };
                    var sfCustomerList = (await customerService.SearchAsync(listFilter)).Items;
                    if (sfCustomerList.Count() != 0)
                    {
                        foreach (Customer sfCustomer in sfCustomerList)
                        {
                            sfCustomer.FirstName = iposCustomer.FirstName;
                            sfCustomer.LastName = iposCustomer.LastName;

                            // Every address of the customer, not only the default one, is
                            // overwritten with the contact's single address and marked as default,
                            // with one update call per address.
                            foreach (var address in sfCustomer.Addresses)
                            {
                                address.Address1 = iposCustomer.StreetName;
                                address.Address2 = iposCustomer.StreetNumber;
                                address.CountryCode = iposCustomer.CountryCodeISO;
                                address.City = iposCustomer.City;
                                address.Zip = iposCustomer.PostalCode;
                                address.ProvinceCode = iposCustomer.RegionCode;
                                address.Default = true;

                                await addressService.UpdateAsync(sfCustomer.Id.Value, address.Id.Value, address);
                            }
                            // SMS consent is set only when Shopify already holds an SMS consent
                            // object. Email consent is always set from AuthMarketingNotifications:
                            // true gives subscribed, and false or null gives not_subscribed.
                            if (sfCustomer.SmsMarketingConsent != null)
                            {
                                sfCustomer.SmsMarketingConsent.State = iposCustomer.AuthMarketingNotifications == true ? "subscribed" : "not_subscribed";
                            }
                            sfCustomer.EmailMarketingConsent.State = iposCustomer.AuthMarketingNotifications == true ? "subscribed" : "not_subscribed";
                            sfCustomer.Note = iposCustomer.Notes;
                            sfCustomer.UpdatedAt = iposCustomer.ModifyTime;
                            sfCustomer.Phone = iposCustomer.Mobile;
                            await customerService.UpdateAsync(sfCustomer.Id.Value, sfCustomer);

                            // The metafields go to the numeric Shopify customer id in ExternalId,
                            // not to the sfCustomer found by email. A contact with no ExternalId or
                            // a non-numeric one, e.g. made in the back office, gets none.
                            if (long.TryParse(iposCustomer.ExternalId, out long shopifyCustomerId))
                                await UpdateCustomerMetaFields(iposCustomer.FidelityCard.CardBarcode, shopifyCustomerId, metaFieldService, iposCustomer.Email);

                        }
                    }
                }

            }
            SetTimestamp(ApiEntity.CustomersOut, startExportTime);
        }

        #endregion
        /// <summary>
        /// Sends the point balances of fidelity cards changed since the stored timestamp to the
        /// matching Shopify customers' metafields. A failure for one card is logged and the loop
        /// goes on, and the timestamp is set after the loop whatever the outcome.
        /// </summary>
        private async Task ExportFidelityPoints()
        {

            var ts = GetTimestamp(ApiEntity.FidelityPoints);

            LogHelper.LogInfo($"Start exporting Fidelity Points from '{ts}' ");
            var startOfImport = DateTime.Now;

            var myMetaFieldService = new MetaFieldService(_shpapURL, _shpapApiKey);
            var myFidelityCardService = new IOManager(null, Partner, unitOfWork);
            var fidelityCardsToExport = myFidelityCardService.GetFidelityCards(ts);
            LogHelper.LogDebug($"Fidelity points to export '{fidelityCardsToExport.Count}'");
            foreach (var fc in fidelityCardsToExport)
            {
                LogHelper.LogInfo($"Cardbarcode number to export '{fc.CardBarcode}' ");
                // Only contacts whose ExternalCode has at least 12 characters are treated as
                // Shopify customers. A null or shorter code, such as C1234, is passed over
                // silently, while a code of 12 or more characters that isn't a number is logged
                // and skipped.
                if (fc.ContactId.ExternalCode != null && fc.ContactId.ExternalCode.Length >= 12)
                {
                    if (!long.TryParse(fc.ContactId.ExternalCode, out long shopifyCustomerId))
                    {
                        LogHelper.LogError($"The fidelity card {fc.ContactId} has an ExternalCode that is not numeric, it is not a shopify Customer Id and will be skipped");
                        continue;
                    }
                    try
                    {
                        // A null email limits UpdateCustomerMetaFields to the card, points and
                        // points-time metafields.
                        await UpdateCustomerMetaFields(fc.CardBarcode, shopifyCustomerId, myMetaFieldService, null);
                        LogHelper.LogDebug($"Fidelity points updated for CardBarcode '{fc.CardBarcode}' ");
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogError(ex);
                        if (ex.InnerException != null)
                        {
                            LogHelper.LogError(ex.InnerException.Message);
                        }
                    }
                }
            }

            SetTimestamp(ApiEntity.FidelityPoints, startOfImport);
            LogHelper.LogInfo($"Finished exporting  FidelityPoints at {DateTime.Now}");
        }

        #region Mapping

        /// <summary>
        /// Walks every active Shopify product, 250 per page, with only variants, id, handle and
        /// title returned. Each variant whose barcode resolves to a local style is mapped, style id
        /// to variant id, under Styles. The stored timestamp is only logged: every run covers all
        /// active products and then sets the Barcodes timestamp.
        /// </summary>
        public async Task MapStyles()
        {
            var productService = new ShopifySharp.ProductService(_shpapURL, _shpapApiKey);

            var utilityServices = new IposConnector(unitOfWork, Partner);
            var ts = GetTimestamp(ApiEntity.Barcodes);
            LogHelper.LogInfo($"Start mapping styles from '{ts}' ");

            var startOfImport = DateTime.Now;

            string fields = "variants,id,handle,title";
            var productList = await productService.ListAsync(new ProductListFilter
            {
                Limit = 250,
                Fields = fields,
                Status = "Active",

            });

            var productServiceConnector = new CyreFen.ConnectorsServices.ProductService(unitOfWork);

            bool hasNextPage;
            // The do/while handles the first page before asking for the next one, and stops once a
            // page reports no next page.
            do
            {
                foreach (var product in productList.Items)
                {
                    foreach (var variant in product.Variants)
                    {

                        LogHelper.LogDebug($"Get the styleId from StyleBarcodes table for variant barcode : {variant.Barcode} with the product variant id : {variant.Id}");
                        var style = productServiceConnector.GetStyleFromBarcode(variant.Barcode);
                        // The gift card comparison runs before the null check on style. A variant
                        // whose barcode matches the gift card style's barcode must also resolve to
                        // a style, or style.StyleId throws; a variant without a barcode matches none.
                        if (variant.Barcode != null && variant.Barcode == productServiceConnector.GetBarcodeFromStyle(_shpapGiftCard))
                        {
                            utilityServices.MapKeys(ApiEntity.GiftCard, style.StyleId.ToString(), variant.Id.ToString(), false);
                        }
                        if (style != null)
                        {
                            utilityServices.MapKeys(ApiEntity.Styles, style.StyleId.ToString(), variant.Id.ToString(), false);
                        }


                    }
                }
                hasNextPage = productList.HasNextPage;
                if (hasNextPage)
                {
                    // The field list is passed again so that later pages are limited to the same
                    // fields as the first.
                    productList = await productService.ListAsync(productList.GetNextPageFilter(fields: fields));
                }
            } while (hasNextPage);

            SetTimestamp(ApiEntity.Barcodes, startOfImport);
            LogHelper.LogInfo("Finished Key map between product variant id from Shopify and Style id from Ipos");
        }

        /// <summary>
        /// Maps each active Shopify product to a local product id, found through the first
        /// variant's barcode, the style it resolves to and that style's product. An existing
        /// SHPAP-Products ExportData row for the product id is checked first, so each local product
        /// is mapped once. A Shopify product with no variants throws and ends the run.
        /// </summary>
        public async Task MapProducts()
        {
            var productService = new ShopifySharp.ProductService(_shpapURL, _shpapApiKey);

            var utilityServices = new IposConnector(unitOfWork, Partner);
            var productServiceConnector = new CyreFen.ConnectorsServices.ProductService(unitOfWork);
            var ts = GetTimestamp(ApiEntity.Products);
            LogHelper.LogInfo($"Start exporting Stocks from '{ts}' ");

            var startOfImport = DateTime.Now;

            string fields = "variants,id,handle,title";
            var productList = await productService.ListAsync(new ProductListFilter
            {
                Limit = 250,
                Fields = fields,
                Status = "Active",

            });

            var styleService = new StyleService(unitOfWork);
            bool hasNextPage;
            do
            {
                foreach (var product in productList.Items)
                {
                    var barcode = product.Variants.FirstOrDefault().Barcode;
                    var productId = productServiceConnector.GetStyleFromBarcode(barcode).ProductId.ProductId;

                    if (unitOfWork.Query<ExportData>().Where(x => x.ExportType.ToString() == "SHPAP-Products" && x.InternalKey == productId).FirstOrDefault() == null)
                    {
                        utilityServices.MapKeys(ApiEntity.Products, productId, product.Id.ToString(), false);
                    }
                }
                hasNextPage = productList.HasNextPage;
                if (hasNextPage)
                {
                    productList = await productService.ListAsync(productList.GetNextPageFilter(fields: fields));
                }

            } while (hasNextPage);

            SetTimestamp(ApiEntity.Barcodes, startOfImport);
            LogHelper.LogInfo("Finished Key map between product variant id from Shopify and Style id from Ipos");

        }

        #endregion
        #region create product images
        public async Task ExportPhotos()
        {
            long productId = 8376231493950;
            var productImageService = new ShopifySharp.ProductImageService(_shpapURL, _shpapApiKey);
            string imageFolderPath = @"C:\Users\PC\Pictures\Saved Pictures";

            foreach (string filePath in Directory.GetFiles(imageFolderPath, $"{productId}.jpeg"))
            {
                int position = 1;
                var myImage = new ShopifySharp.ProductImage
                {
                    Position = position,
                    Src = "https://www.google.com/images/branding/googlelogo/2x/googlelogo_light_color_92x30dp.png",

                };

                try
                {
                    var image = await productImageService.CreateAsync(productId,myImage);

                    // Check if the creation operation was successful
                    if (image != null)
                    {
                        Console.WriteLine($"Image uploaded for product {productId}, position {image.Position}");
                    }
                    else
                    {
                        Console.WriteLine($"Error uploading image for product {productId}");
                    }
                }
                catch (Exception ex)
                {

                    Console.WriteLine($"Error uploading image for product {productId}: {ex.Message}");
                }
            }
        }

        #endregion

        #region Export stocks

        /// <summary>
        /// Sets Shopify's available stock at the first listed location to the local available
        /// quantity of styles whose stock changed since the stored timestamp for the configured
        /// store. Styles that are unmapped, have no variant, or have no inventory level at that
        /// location are skipped. Any other failure is logged by the outer catch and leaves the
        /// timestamp unchanged.
        /// </summary>
        private async Task ExportStocks()
        {
            var productServiceConnectors = new CyreFen.ConnectorsServices.ProductService(unitOfWork);
            try
            {

                var ts = GetTimestamp(ApiEntity.Stocks);

                LogHelper.LogInfo($"Start exporting Stocks from '{ts}' ");
                var startOfImport = DateTime.Now;

                int storeId = Convert.ToInt32(_shpapStoreId);
                // The first location Shopify lists is used. If there is none, location.Id throws
                // and the outer catch ends the export.
                var location = await ExportLocations();
                LogHelper.LogInfo($"Start exporting Stocks from locationId : {location.Id} ");
                var styleList = productServiceConnectors.GetStyleStocks(storeId, ts);
                LogHelper.LogInfo($"Geting {styleList.Count} styles to export ");
                var utilityServicesConnectors = new IposConnector(unitOfWork, Partner);

                foreach (var style in styleList)
                {
                    long variantId = 0;
                    // GetExternalKey throws for a style that was never mapped to a variant;
                    // MapStyles and ExportProducts create those mappings.
                    try
                    { variantId = utilityServicesConnectors.GetExternalKey<long>(style.StyleId.ToString(), "SHPAP-Styles"); }
                    catch (Exception ex)
                    {
                        LogHelper.LogDebug($"Skipping Style {style.StyleId} that does not exist in Shopify");
                        continue;
                    }

                    // GetVariant returns null when the lookup fails (it logs the error). That
                    // style is skipped, as is one without an inventory level, so the other
                    // styles are still exported.
                    var variant = await GetVariant(variantId);
                    if (variant == null)
                    {
                        continue;
                    }

                    ListResult<InventoryLevel> inventoryLevelList;
                    try
                    {
                        inventoryLevelList = await GetInvetoryLevel(variant.InventoryItemId.Value, location.Id.Value);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogError($"Skipping Style {style.StyleId}: {ex.Message}");
                        continue;
                    }

                    foreach (var iventoryLevel in inventoryLevelList.Items)
                    {
                        // The quantity replaces Shopify's available count rather than adjusting
                        // it: a local quantity of 7 sets 7, whatever Shopify held before.
                        await SetAvailableStock((long)style.AvailableStockQuantity, iventoryLevel);
                        LogHelper.LogInfo($"Stock for the variant : {variant.Id} with the styleId :{style.StyleId}, was set to : {style.AvailableStockQuantity}");
                    }

                }

                SetTimestamp(ApiEntity.Stocks, startOfImport);
                LogHelper.LogInfo($"Finished exporting stocks");
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex);
            }
        }

        private async Task<ProductVariant> GetVariant(long variantId)
        {
            var productVariantService = new ProductVariantService(_shpapURL, _shpapApiKey);
            try
            {

                LogHelper.LogDebug($"Get the variant from Shopify for the variantId  : {variantId}");
                return await productVariantService.GetAsync(variantId);
            }
            catch (Exception ex)
            {
                LogHelper.LogError($" Variant for VariantId : {variantId} not found in Shopify ");
                return null;
            }
        }

        /// <summary>
        /// Throws when Shopify has no inventory level for that item at that location, and
        /// ExportStocks then skips that style.
        /// </summary>
        private async Task<ListResult<InventoryLevel>> GetInvetoryLevel(long inventoryItemId, long location)
        {
            var inventoryLevelService = new InventoryLevelService(_shpapURL, _shpapApiKey);
            LogHelper.LogDebug($"Get the invetoryLevel level from Shopify for the invetoryItemId  : {inventoryItemId}");
            var inventoryId = new List<long> { inventoryItemId };
            var locationIds = new List<long> { location };

            ListResult<InventoryLevel> inventoryLevel = await inventoryLevelService.ListAsync(new InventoryLevelListFilter { InventoryItemIds = inventoryId, LocationIds = locationIds, });
            if (inventoryLevel.Items.Any())
            {
                return inventoryLevel;
            }
            else
            {
                throw new Exception($"No invetoryLevel level fin at this inventoryItemId{inventoryItemId} and this location {location} ");
            }
        }

        /// <summary>
        /// Changes Available on the given level object and then sends it, so the caller's object
        /// holds the new quantity afterwards.
        /// </summary>
        public async Task SetAvailableStock(long availableStockQuantity, InventoryLevel inventoryLevel)
        {
            var inventoryLevelService = new InventoryLevelService(_shpapURL, _shpapApiKey);
            inventoryLevel.Available = availableStockQuantity;
            await inventoryLevelService.SetAsync(inventoryLevel);
        }

        /// <summary>
        /// Returns the first location from one page of Shopify locations, or null when there are
        /// none.
        /// </summary>
        private async Task<Location> ExportLocations()
        {
            var service = new LocationService(_shpapURL, _shpapApiKey);
            ListResult<Location> location = await service.ListAsync();

            return location.Items.FirstOrDefault();
        }

        #endregion

        #region Export products
        /// <summary>
        /// Creates or updates a Shopify product for each local product changed since the stored
        /// timestamp, then records the product and variant mappings. A failure is logged per
        /// product and the next one is tried; the timestamp is set after the loop.
        /// </summary>
        private async Task ExportProducts()
        {
            var productService = new ShopifySharp.ProductService(_shpapURL, _shpapApiKey);
            var ts = GetTimestamp(ApiEntity.Products);
            var startOfImport = DateTime.Now;

            var productServiceConnector = new CyreFen.ConnectorsServices.ProductService(unitOfWork);
            var ipospProducts = productServiceConnector.GetModifiedProducts(ts); ;
            LogHelper.LogInfo($"Get updated products after timestamp from db");
            foreach (var product in ipospProducts)
            { 
                try {
                    Product shopifyProduct = await CreateOrUpdateShopifyProduct(product, productService);
                    MapProduct(product, shopifyProduct);
                }
                catch(Exception ex1)
                {
                    LogHelper.LogError("Error exporing products.",ex1);
                }
            }
            SetTimestamp(ApiEntity.Products, startOfImport);
        }

        /// <summary>
        /// A product already mapped under SHPAP-Products is fetched and changed, and an unmapped
        /// one is built new. Title, status, publish time, description and the Color and Size
        /// options are overwritten on every call. Each style becomes a variant: its mapped variant
        /// when that is among the product's variants, otherwise a new variant appended to the list.
        /// </summary>
        private async Task<Product> CreateOrUpdateShopifyProduct(Products product, ShopifySharp.ProductService productService) 
        {

            var productVarianService = new ProductVariantService(_shpapURL, _shpapApiKey);            

            Product shpProduct = null;
            bool isNewProduct = false;
            if (TryGetExternalKey<long>(product.ProductId, "SHPAP-Products", out long shopifyProductId))
            {
                shpProduct = await productService.GetAsync(shopifyProductId);
                if (shpProduct == null)
                {
                    throw new Exception($"Cannot find ShopifyProductId for with Id={shopifyProductId}");
                }
            }
            else
            {
                isNewProduct = true;
                shpProduct = new Product();
            }
            shpProduct.Title = product.Name;
            //https://help.shopify.com/en/manual/products/details
            shpProduct.Status = "active";
            // The publishing time is reset to now on every export.
            shpProduct.PublishedAt = DateTime.Now;
            shpProduct.BodyHtml = product.Description;
            //https://help.shopify.com/en/manual/products/variants
            shpProduct.Options = new List<ProductOption> { new ProductOption { Name = "Color" },
                                                              new ProductOption { Name = "Size" } };

            ProductVariant shpCurrentVariant = null;

            foreach (var style in product.StylesCollection)
            {
                bool newVariant = false;

                if (TryGetExternalKey<long>(style.StyleId.ToString(), "SHPAP-Styles", out long shopifyVariantId))
                {
                    shpCurrentVariant = shpProduct.Variants
                               .FirstOrDefault(x => x.Id == shopifyVariantId);

                    if (shpCurrentVariant == null)
                    {
                        newVariant = true;
                        shpCurrentVariant = new ProductVariant();
                    }
                }
                else
                {
                    newVariant = true;
                    shpCurrentVariant = new ProductVariant();
                }
                // The variant title is the product name plus the color name and size code,
                // skipping an empty or '-' color and a '-' size. Shirt with Blue and M gives Shirt
                // Blue M; Shirt with - and - gives Shirt.
                shpCurrentVariant.Title = product.Name;
                if (style.ColorId.Name != "" && style.ColorId.Name != "-")
                {
                    shpCurrentVariant.Title = shpCurrentVariant.Title + " " + style.ColorId.Name;
                }
                if (style.SizeId.Code != "-")
                {
                    shpCurrentVariant.Title = shpCurrentVariant.Title + " " + style.SizeId.Code;
                }

                // The default barcode wins, otherwise the first one. A style with no barcode keeps
                // whatever barcode the variant already had.
                StyleBarcodes defaultBarcode = style.StyleBarcodesCollection.FirstOrDefault(x => x.IsDefault == true);
                if (defaultBarcode == null)
                {
                    defaultBarcode = style.StyleBarcodesCollection.FirstOrDefault();
                }
                if (defaultBarcode != null)
                {
                    shpCurrentVariant.Barcode = defaultBarcode.Barcode;
                }
                // SKU holds the style id. MapProduct finds new variants by this SKU after the
                // save, so the two must stay in step.
                shpCurrentVariant.SKU = style.StyleId.ToString();
                shpCurrentVariant.Option1 = style.ColorId.Name;
                shpCurrentVariant.Option2 = style.SizeId.Code;
                /* Each product can have up to three options, for example, size, color, and material. 
                 * Each variant is a combination of options that you offer with your product. 
                 * For example, if your product is a T-shirt, it may have a size option of small, 
                 * medium, or large and a color option of red or blue. The combination of these options 
                 * is the variant, which in this example would have six variants.*/
                shpCurrentVariant.Price = product.B2CPrice;
                
                // Every variant gets the product's B2C price. Only new variants are appended, to a
                // copied list; an existing variant was changed in place inside
                // shpProduct.Variants.
                if (newVariant == true)
                {
                    List<ProductVariant> variants = new List<ProductVariant>();
                    if (shpProduct.Variants != null)
                    {
                        variants = shpProduct.Variants.ToList<ProductVariant>();
                        variants.Add(shpCurrentVariant);
                    }
                    else 
                    {
                        variants.Add(shpCurrentVariant); 
                    }
                    shpProduct.Variants = variants;
                }
            }
        
            // The product Shopify returns carries the ids of any new variants, which MapProduct
            // needs.
            if (isNewProduct)
            {
                shpProduct = await productService.CreateAsync(shpProduct);
            }
            else
            {           
                shpProduct = await productService.UpdateAsync((long)shpProduct.Id, shpProduct);
            }
            return shpProduct;
        }

        /// <summary>
        /// Records the product and style mappings that are still missing after a save, and leaves
        /// existing mappings as they are. A new variant is found by an SKU equal to the style id. A
        /// missing variant throws after the product mapping has already been written, and
        /// ExportProducts then logs the product as failed.
        /// </summary>
        private void MapProduct(Products product, Product shopifyProduct)
        {
            var utilityServicesConnectors = new IposConnector(unitOfWork, Partner);
            if (!TryGetExternalKey<long>(product.ProductId, "SHPAP-Products", out long productExternalId))
                utilityServicesConnectors.MapKeys(ApiEntity.Products, product.ProductId, shopifyProduct.Id.ToString(), true);

            foreach (var style in product.StylesCollection)
            {
                if (!TryGetExternalKey<long>(style.StyleId.ToString(), "SHPAP-Styles", out long styleExternalId))
                {
                    var variant = shopifyProduct.Variants.FirstOrDefault(x => x.SKU == style.StyleId.ToString());

                    if (variant == null)
                    {
                        throw new Exception("Could not find the expected variant after updating the shopify product. A variant with SKU " +
                                            style.StyleId.ToString() + " was not found");
                    }
                    utilityServicesConnectors.MapKeys(ApiEntity.Styles, style.StyleId.ToString(), variant.Id.ToString(), true);
                }
            }
        }

        #endregion

        /// <summary>
        /// Reads Shopify gift cards updated in the last 100 days, page by page, and records their
        /// spending as local voucher movements. The stored timestamp is not read, so the window
        /// always reaches 100 days back from now. Adjustments that are already mapped are skipped
        /// in CreateVoucherMovement.
        /// </summary>
        private async Task SyncVouchers()
        {
            var startOfImport = DateTime.Now;
            var giftCardService = new GiftCardService(_shpapURL, _shpapApiKey);
            var giftCardladjustmentService = new GiftCardAdjustmentService(_shpapURL, _shpapApiKey);
            var ts = DateTime.Now.AddDays(-100);
            var voucherDto = new SydaBex.Services.VoucherService(unitOfWork);
            var shopifyModifiedGiftCards = await GetModifiedGiftCards(giftCardService, ts);
            await SyncGiftCardToIpos(giftCardladjustmentService, shopifyModifiedGiftCards);
            // Each page is synced before the next one is fetched. An exception on any gift card
            // stops the run before SetTimestamp.
            while (shopifyModifiedGiftCards.HasNextPage)
            {
                shopifyModifiedGiftCards = await giftCardService.SearchAsync(shopifyModifiedGiftCards.GetNextPageFilter());
                await SyncGiftCardToIpos(giftCardladjustmentService, shopifyModifiedGiftCards);
            }
            SetTimestamp(ApiEntity.Vouchers, startOfImport);
        }

        /// <summary>
        /// Same query form as the customer search. Returns the first page of results; SyncVouchers
        /// reads the next ones.
        /// </summary>
        private async Task<ListResult<GiftCard>> GetModifiedGiftCards(GiftCardService giftCardService, DateTime ts)
        {

            GiftCardSearchFilter searchFilter = new GiftCardSearchFilter();
            searchFilter.Query = "updated_at:>'" + ts.ToString("yyyy-MM-ddTHH:mm:sszzz") + "'";

            return await giftCardService.SearchAsync(searchFilter);
        }

        /// <summary>
        /// Every Shopify gift card must already exist locally as a voucher with the same code; one
        /// that doesn't throws and ends the whole sync. For each card, its full adjustment list is
        /// read and passed to CreateVoucherMovement.
        /// </summary>
        private async Task SyncGiftCardToIpos(GiftCardAdjustmentService giftCardAdjustmentService, ListResult<GiftCard> shopifyGiftCards)
        {
            var VoucherService = new CyreFen.ConnectorsServices.VoucherService(unitOfWork);
            foreach (var shopifyGiftCard in shopifyGiftCards.Items)
            {
                var voucher = VoucherService.GetVoucherByVoucherCode(shopifyGiftCard.Code);
                if (voucher == null)
                {
                    throw new Exception("The voucher " + shopifyGiftCard.Code + " does not exist in IPOS. All vouchers should have been first created in IPOS and exported to Shopify.");
                }
                var giftCardListAdjustment = await giftCardAdjustmentService.ListAsync(shopifyGiftCard.Id.Value);

                CreateVoucherMovement(voucher, giftCardListAdjustment, ApiEntity.GiftCardAdjustment);
            }

        }

        /// <summary>
        /// Method will sync vouchers to shopify 
        /// </summary>
        private async Task SyncVouchersToShopify(GiftCardService giftCardService, GiftCardAdjustmentService giftCardAdjustmentService, List<Vouchers> vouchersList)
        {
            // A voucher that is already mapped has its local movements pushed as adjustments
            // first. CreateGiftCard is then called for every voucher and creates a gift card only
            // when none is mapped.
            foreach (var voucher in vouchersList)
            {
                //update existing shopify vouchers
                if (TryGetExternalKey<long>(voucher.VoucherCode.ToString(), "SHPAP-Voucher", out long shopifyId))
                {
                    await SyncGiftCardAdjustment(voucher, giftCardAdjustmentService, shopifyId);
                }
                //Import new vouchers in shopify 
                await CreateGiftCard(voucher);
            }


        }

        /// <summary>
        /// Pushes each local movement of the voucher that has no adjustment mapping yet to Shopify
        /// as an adjustment of the same amount, then maps the movement number to the new adjustment
        /// id.
        /// </summary>
        private async Task SyncGiftCardAdjustment(Vouchers voucher, GiftCardAdjustmentService giftCardAdjustmentService, long shopifyGiftCardId)
        {
            var utilityServices = new IposConnector(unitOfWork, Partner);
            var vouchersMovements = await unitOfWork.Query<VoucherMovements>().Where(x => x.VoucherCode == voucher.VoucherCode).ToListAsync();
            if (vouchersMovements != null)
            {
                foreach (var item in vouchersMovements)
                {
                    if (!TryGetExternalKey<long>(item.MovementNumber.ToString(), "voucherMovements", out long giftCardAdjId))
                    {
                        var giftCardAdjustment = await giftCardAdjustmentService.CreateAsync(shopifyGiftCardId,
                        new GiftCardAdjustment()
                        {
                            Amount = item.Value
                        });
                        utilityServices.MapKeys(ApiEntity.VoucherMovement, item.MovementNumber.ToString(), giftCardAdjustment.Id.ToString(), true);
                    }
                }
            }
        }
        /// <summary>
        /// Gift cards movements as a gift card adjustment
        /// </summary>
        /// <param name="voucher"></param>
        /// <param name="giftCardListAdjustment"></param>
        /// <param name="apiEntity"></param>
        public void CreateVoucherMovement(Vouchers voucher, IEnumerable<GiftCardAdjustment> giftCardListAdjustment, ApiEntity apiEntity)
        {
            var voucherDto = new SydaBex.Services.VoucherService(unitOfWork);
            var apiSyncControlService = new IposConnector(unitOfWork, Partner);
            foreach (var item in giftCardListAdjustment)
            {
                // Adjustments already mapped under the partner and entity key are skipped. Of the
                // rest, positive amounts are passed over and zero or negative ones become local
                // movements: -15.00 creates a movement of -15.00, while +20.00 creates none.
                if (!TryGetInternalKey<string>(item.Id.ToString(), $"{Partner}-{apiEntity}", out string voucherNumber))
                {
                    if (item.Amount > 0)
                    {
                        continue;
                    }
                    VoucherMovements vm = voucherDto.GenerateVoucherMovements(voucher, unitOfWork, item.Amount);
                    // The commit stores the movement before its id is recorded by MapKeys. Each
                    // adjustment is committed on its own, so a failure later leaves the earlier
                    // ones saved.
                    unitOfWork.CommitChanges();
                    apiSyncControlService.MapKeys(ApiEntity.GiftCardAdjustment, vm.VoucherMovementId.ToString(), item.Id.ToString(), true);
                }
            }
        }
        /// <summary>
        /// Creates a Shopify gift card for a voucher with no SHPAP-Vouchers mapping. Its initial
        /// value and balance are both the voucher's discount value, with no customer and no order.
        /// It then maps the voucher code to the gift card id and pushes the voucher's movements as
        /// adjustments. A voucher that is already mapped causes no call.
        /// </summary>
        public async Task CreateGiftCard(Vouchers voucherIpos)
        {

            var utilityServices = new IposConnector(unitOfWork, Partner);
            long giftCardExternalId;
            var giftCardService = new GiftCardService(_shpapURL, _shpapApiKey);
            var giftCardAdjustmentService = new GiftCardAdjustmentService(_shpapURL, _shpapApiKey);
            GiftCard giftCard = new GiftCard()
            {
                InitialValue = voucherIpos.DiscountValue,
                Balance = voucherIpos.DiscountValue,
                CreatedAt = voucherIpos.CreateTime,
                UpdatedAt = voucherIpos.CreateTime,
                Code = voucherIpos.VoucherCode,
                Currency = voucherIpos.CurrencyId.CurrencyId,
                //We export just To-Be-Paid Vouchers  - 2023-11-17 
                CustomerId = null,
                ExpiresOn = voucherIpos.ExpireDate,
                OrderId = null
            };

            if (!TryGetExternalKey<long>(voucherIpos.VoucherCode, "SHPAP-Vouchers", out giftCardExternalId))
            {
                var giftCardShp = await giftCardService.CreateAsync(giftCard);

                utilityServices.MapKeys(ApiEntity.Vouchers, voucherIpos.VoucherCode, giftCardShp.Id.ToString(), true);

                await SyncGiftCardAdjustment(voucherIpos, giftCardAdjustmentService, giftCardShp.Id.Value);

            }
        }

        /// <summary>
        /// Returns the first page of gift cards only. A ShopifyException is printed to the console
        /// and gives null, while other exceptions propagate.
        /// </summary>
        private async Task<List<GiftCard>> ListGiftCards()
        {
            var service = new GiftCardService(_shpapURL, _shpapApiKey);
            try
            {
                ListResult<GiftCard> giftCards = await service.ListAsync();
                return giftCards.Items.ToList<GiftCard>();

            }
            catch (ShopifyException ex)
            {
                Console.WriteLine("Error: " + ex.Message);

            }
            return null;
        }
    }
}
