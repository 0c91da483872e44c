using System;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using Microsoft.Extensions.Configuration;

namespace ZalleVel.MELRATRA {
    public static class ConnectionHelper {
        /// <summary>
        /// Configuration key looked up by every method below; renaming it means renaming the entry
        /// under ConnectionStrings in configuration as well.
        /// </summary>
        public const string ConnectionStringName = "MELRATRAConnectionString";
        static Type[] persistentTypes = new Type[] { typeof(AccountantKeys), typeof(AccountantRegistrations), typeof(AccountantStoreKeys), typeof(AccountTypes), typeof(AlternativeAddresses), typeof(B2BPriceListDetails), typeof(B2BPriceLists), typeof(B2CPriceLists), typeof(Banks), typeof(BarcodeTypes), typeof(Carriers), typeof(CauseGroups), typeof(Causes), typeof(Colors), typeof(Companies), typeof(CompanyTypes), typeof(Compositions), typeof(Contacts), typeof(Countries), typeof(CountryVats), typeof(Currencies), typeof(CustomsCodes), typeof(DefaultCauses), typeof(DeliveryDocumentDetails), typeof(DeliveryDocuments), typeof(DeliveryDocumentSN), typeof(DiscountCauses), typeof(EntranceGoods), typeof(EntranceGoodsOrderDetails), typeof(EntranceGoodsOrderSN), typeof(Features), typeof(FeatureValues), typeof(FidelityCards), typeof(FidelityCardTypes), typeof(FidelityRedemptionRules), typeof(FidelityRedemptionTypes), typeof(InvoiceDetails), typeof(Invoices), typeof(Languages), typeof(MoneyMovements), typeof(MoneyMovementTypes), typeof(MovementAggregates), typeof(MovementDiscounts), typeof(Movements), typeof(MovementSN), typeof(PaymentTypes), typeof(PosPaymentTypes), typeof(PriceLists), typeof(PriceListsDetails), typeof(ProducerLines), typeof(Producers), typeof(ProducerTypes), typeof(ProductAttributes0), typeof(ProductAttributes1), typeof(ProductAttributes2), typeof(ProductAttributes3), typeof(ProductAttributes4), typeof(ProductAttributes5), typeof(ProductAttributes6), typeof(ProductAttributes7), typeof(ProductAttributes8), typeof(ProductAttributes9), typeof(ProductContainerDetails), typeof(ProductContainers), typeof(ProductContainersSN), typeof(ProductContainerTypes), typeof(ProductFamilies), typeof(ProductFeatures), typeof(ProductGroups), typeof(ProductImages), typeof(Products), typeof(ProductSubfamilies), typeof(ProductSuppliers), typeof(ProductTypes), typeof(Progressives), typeof(PromotionDetails), typeof(Promotions), typeof(PromotionStores), typeof(PromotionTypes), typeof(PurchaseOrderProducts), typeof(PurchaseOrders), typeof(PurchaseOrderStates), typeof(PurchaseOrderStyles), typeof(PurchaseOrderTypes), typeof(ReceiptDiscounts), typeof(ReceiptPayments), typeof(Receipts), typeof(Seasonalities), typeof(Seasons), typeof(SecuritySystemUser), typeof(SizeClasses), typeof(Sizes), typeof(StoreClusterDetails), typeof(StoreClusters), typeof(StoreDayCloses), typeof(StoreDayCloseVats), typeof(Stores), typeof(StoreSetup), typeof(StyleBarcodes), typeof(Styles), typeof(Themes), typeof(Translations), typeof(UnitsOfMeasure), typeof(Vats) };
        /// <summary>
        /// Hands out a copy, so callers can't reorder or overwrite the array that Connect passes to
        /// the schema step.
        /// </summary>
        public static Type[] GetPersistentTypes() {
            Type[] result = new Type[persistentTypes.Length];
            Array.Copy(persistentTypes, result, persistentTypes.Length);
            return result;
        }
        /// <summary>
        /// Replaces the process-wide default data layer, so it affects every session created
        /// afterwards; call it once at startup.
        /// </summary>
        public static void Connect(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption, bool threadSafe = false) {
            if(threadSafe) {
                IDataStore dataStore = GetConnectionProvider(configuration, autoCreateOption);
                DevExpress.Xpo.Metadata.ReflectionDictionary reflectionDictionary = new DevExpress.Xpo.Metadata.ReflectionDictionary();
                // Builds the metadata for every listed type before the thread-safe layer exists,
                // since that layer needs a complete dictionary up front; a persistent class
                // missing from persistentTypes is not in this dictionary.
                reflectionDictionary.GetDataStoreSchema(persistentTypes);
                DevExpress.Xpo.XpoDefault.DataLayer = new ThreadSafeDataLayer(reflectionDictionary, dataStore);
            } else {
                // Non-thread-safe path: XPO builds the provider and data layer straight from the
                // connection string.
                DevExpress.Xpo.XpoDefault.DataLayer = DevExpress.Xpo.XpoDefault.GetDataLayer(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption);
            }
            // Clears the default session so a later default session is created on the data layer
            // just assigned, rather than one bound to an earlier layer.
            DevExpress.Xpo.XpoDefault.Session = null;
        }
        public static IDataStore GetConnectionProvider(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption) {
            return DevExpress.Xpo.XpoDefault.GetConnectionProvider(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption);
        }
        /// <summary>
        /// Also returns the objects the provider opened, which the caller must dispose after
        /// disconnecting.
        /// </summary>
        public static IDataStore GetConnectionProvider(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect) {
            return DevExpress.Xpo.XpoDefault.GetConnectionProvider(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption, out objectsToDisposeOnDisconnect);
        }
        public static DevExpress.Xpo.IDataLayer GetDataLayer(Microsoft.Extensions.Configuration.IConfiguration configuration, AutoCreateOption autoCreateOption) {
            return DevExpress.Xpo.XpoDefault.GetDataLayer(configuration.GetConnectionString(ConnectionHelper.ConnectionStringName), autoCreateOption);
        }
    }
}
