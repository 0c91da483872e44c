/*
 * Sets up the process-wide XPO data layer from a connection string read from configuration under
 * one fixed name. Connect must run before code that relies on XpoDefault creates sessions. It
 * installs either a ThreadSafeDataLayer built over a metadata dictionary filled in advance from
 * the static list of persistent classes, or a plain data layer from XpoDefault.GetDataLayer. The
 * other static methods return a data store or data layer without changing XpoDefault, for callers
 * that manage their own. The type list is the only shared state, and this code only reads it.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Microsoft.Extensions.Configuration;

namespace ZalleVel.MELRATRA {
    public static class ConnectionHelper {
        /// <summary>
        /// This is the key passed to IConfiguration.GetConnectionString, so it is read from the
        /// ConnectionStrings section. Every method here reads this single entry.
        /// </summary>
        public const string ConnectionStringName = "MELRATRAConnectionString";
        /// <summary>
        /// Lists every persistent class of the model. The thread-safe branch of Connect builds its
        /// metadata from this array, so a new persistent class must be added here or that data
        /// layer will not know its schema.
        /// </summary>
        static Type[] persistentTypes = new Type[] { typeof(AccountantKeys), typeof(AccountantKeysCategories), typeof(AccountantRegistrations), typeof(AccountantStoreKeys), typeof(AccountTypes), typeof(Agents), typeof(AgeRange), typeof(AlertTypes), typeof(AlternativeAddresses), typeof(Appointments), typeof(AttachmentTypes), typeof(Authorizations), typeof(B2BPriceListDetails), typeof(B2BPriceLists), typeof(B2CPriceLists), typeof(Banks), typeof(BarcodeTypes), typeof(BuyerPlanColors), typeof(BuyerPlanDetails), typeof(BuyerPlanImages), typeof(BuyerPlanProducts), typeof(BuyerPlans), typeof(BuyerPlanSizes), typeof(BuyerPlanStores), typeof(BuyerPlanStyles), typeof(Carriers), typeof(CashRegisters), typeof(CauseGroups), typeof(Causes), typeof(Cities), typeof(ClientCustomizations), typeof(ClientOrderRows), typeof(ClientOrders), typeof(ClientResources), typeof(Clients), typeof(ClinicalParameters), typeof(ClinicalStatus), typeof(ClusterCategories), typeof(ColorGroups), typeof(Colors), typeof(Companies), typeof(CompanyTypes), typeof(Compositions), typeof(ContactClusterDetails), typeof(ContactClusters), typeof(ContactLinks), typeof(Contacts), typeof(ContactTypes), typeof(Countries), typeof(CountryVatRules), typeof(CountryVats), typeof(Currencies), typeof(CurrenciesRates), typeof(CurrencyDivisions), typeof(CustomResources), typeof(CustomsCodes), typeof(DefaultCauses), typeof(DeliveryCauses), typeof(DeliveryDocumentDetails), typeof(DeliveryDocuments), typeof(DeliveryDocumentSN), typeof(DiscountCauses), typeof(DistributionDetails), typeof(Distributions), typeof(Divisions), typeof(DocumentCustomers), typeof(DocumentTypes), typeof(EICompaniesSenders), typeof(EntranceGoods), typeof(EntranceGoodsOrderDetails), typeof(EntranceGoodsOrderSN), typeof(Events), typeof(ExportData), typeof(FamilyAttributeGroups), typeof(FamilyAttributes), typeof(Features), typeof(FeatureValues), typeof(FidelityCards), typeof(FidelityCardTypes), typeof(FidelityRedemptionRules), typeof(FidelityRedemptionTypes), typeof(FinancialIdentificationTaxpayers), typeof(FiscalExpenseTypes), typeof(GoodsAppearances), typeof(IntegrationTimestamps), typeof(Inventories), typeof(InventoryDetails), typeof(InvoiceDetails), typeof(Invoices), typeof(Jobs), typeof(Keratometry), typeof(LabelTypes), typeof(Languages), typeof(Layouts), typeof(Licenses), typeof(Linkages), typeof(Locations), typeof(LockedDocuments), typeof(Materials), typeof(MoneyMovements), typeof(MoneyMovementTypes), typeof(MovementAggregates), typeof(MovementDiscounts), typeof(Movements), typeof(MovementSN), typeof(Notifications), typeof(Optometry), typeof(OrderActionDetails), typeof(OrderActions), typeof(OrderDetailDiscounts), typeof(OrderDetails), typeof(Orders), typeof(OrderTypes), typeof(OriginCountries), typeof(PaymentTypes), typeof(PosPaymentTypes), typeof(Prescribers), typeof(PriceListChanges), typeof(PriceLists), typeof(PriceListsDetails), typeof(ProducerLines), typeof(Producers), typeof(ProducerTypes), typeof(ProductAttributes0), typeof(ProductAttributes1), typeof(ProductAttributes2), typeof(ProductAttributes3), typeof(ProductAttributes4), typeof(ProductAttributes5), typeof(ProductAttributes6), typeof(ProductAttributes7), typeof(ProductAttributes8), typeof(ProductAttributes9), typeof(ProductBoxes), typeof(ProductContainerDetails), typeof(ProductContainers), typeof(ProductContainersSN), typeof(ProductContainerTypes), typeof(ProductFamilies), typeof(ProductFamilyAttributes), typeof(ProductFeatures), typeof(ProductGroups), typeof(ProductImages), typeof(Products), typeof(ProductSubfamilies), typeof(ProductSuppliers), typeof(ProductTypes), typeof(Progressives), typeof(PromotionDetails), typeof(Promotions), typeof(PromotionStores), typeof(PromotionTypes), typeof(Prospects), typeof(PurchaseOrderProducts), typeof(PurchaseOrders), typeof(PurchaseOrderStates), typeof(PurchaseOrderStyles), typeof(PurchaseOrderTypes), typeof(PurchasePlanDetails), typeof(ReceiptDiscounts), typeof(ReceiptHeaders), typeof(ReceiptPayments), typeof(Receipts), typeof(ReceiptStatuses), typeof(ReorderPoints), typeof(ReportSubscriptions), typeof(ReturnProductReasons), typeof(Seasonalities), typeof(Seasons), typeof(SecuritySystemRole), typeof(SecuritySystemUser), typeof(SecuritySystemUserRoles), typeof(SizeClasses), typeof(Sizes), typeof(StoreBrands), typeof(StoreClientTypologies), typeof(StoreClusterDetails), typeof(StoreClusters), typeof(StoreDayCloses), typeof(StoreDayCloseVats), typeof(StoreIncrementDetails), typeof(StoreIncrements), typeof(StoreLayouts), typeof(StoreOrderDetails), typeof(StoreOrderDetailsExport), typeof(StoreOrders), typeof(StoreProducerLines), typeof(Stores), typeof(StoreSetup), typeof(StoreVisitors), typeof(StoreWarehouses), typeof(StyleAttributes), typeof(StyleBarcodes), typeof(Styles), typeof(SuspendedReceipts), typeof(Tablets), typeof(Themes), typeof(Translations), typeof(TrialLenses), typeof(UnitsOfMeasure), typeof(UserEmployees), typeof(VatCodes), typeof(Vats), typeof(VoucherGenerators), typeof(VoucherMovements), typeof(Vouchers), typeof(WarehouseTypes) };
        /// <summary>
        /// Returns a fresh copy, so callers can change or reorder the result without affecting the
        /// array that Connect reads.
        /// </summary>
        public static Type[] GetPersistentTypes() {
            Type[] result = new Type[persistentTypes.Length];
            Array.Copy(persistentTypes, result, persistentTypes.Length);
            return result;
        }
        /// <summary>
        /// autoCreateOption is passed straight to XPO and controls whether the database schema may
        /// be created or updated. threadSafe defaults to false, which selects the simpler data
        /// layer.
        /// </summary>
        public static void Connect(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption, bool threadSafe = false) {
            if(threadSafe) {
                IDataStore dataStore = GetConnectionProvider(configuration, autoCreateOption);
                DevExpress.Xpo.Metadata.ReflectionDictionary reflectionDictionary = new DevExpress.Xpo.Metadata.ReflectionDictionary();
                // Loads metadata for all listed classes up front, which ThreadSafeDataLayer needs
                // because its dictionary must be complete before concurrent use. The call is made
                // only for this effect, so its return value is discarded.
                reflectionDictionary.GetDataStoreSchema(persistentTypes);
                DevExpress.Xpo.XpoDefault.DataLayer = new ThreadSafeDataLayer(reflectionDictionary, dataStore);
            } else {
                // XPO creates its own dictionary here and loads classes as they are first used, so
                // persistentTypes is not consulted on this branch.
                DevExpress.Xpo.XpoDefault.DataLayer = DevExpress.Xpo.XpoDefault.GetDataLayer(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption);
            }
            // Clears the default Session so no session built against an earlier data layer is
            // reused. Sessions created after this point pick up the new XpoDefault.DataLayer.
            DevExpress.Xpo.XpoDefault.Session = null;
        }
        /// <summary>
        /// Returns a raw IDataStore for the configured connection without touching XpoDefault.
        /// Connect uses it for the thread-safe branch.
        /// </summary>
        public static IDataStore GetConnectionProvider(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption) {
            return DevExpress.Xpo.XpoDefault.GetConnectionProvider(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption);
        }
        /// <summary>
        /// Same as the overload above, but it also returns, through the out parameter, objects the
        /// caller must dispose when it disconnects.
        /// </summary>
        public static IDataStore GetConnectionProvider(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect) {
            return DevExpress.Xpo.XpoDefault.GetConnectionProvider(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption, out objectsToDisposeOnDisconnect);
        }
        /// <summary>
        /// Builds a data layer with the same inputs as the non-thread-safe branch of Connect, but
        /// returns it to the caller instead of installing it in XpoDefault.
        /// </summary>
        public static DevExpress.Xpo.IDataLayer GetDataLayer(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption) {
            return DevExpress.Xpo.XpoDefault.GetDataLayer(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption);
        }
    }
}
