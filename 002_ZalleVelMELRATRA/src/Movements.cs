/*
 * Maps one persistent XPO row per movement record: quantities, unit values with and without VAT,
 * discounts, currency data, timestamps, and references to stores, causes, styles, users, receipts,
 * documents and other entities. Nearly every property is a private field plus a SetPropertyValue
 * setter, so XPO sees each change and writes it on commit. Read-only members include MovementDate,
 * computed in memory from MovementTime, and NetRowValueVatIncluded, which is fetched from the
 * database but never written. Each named association pairs a reference with the collection of the
 * same name on the other class. A few references carry no association and are plain foreign keys.
 * Child MovementDiscounts and MovementSN rows hang off the two collections at the end.
 */
using DevExpress.Xpo;
using System;
namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// XPLiteObject gives persistence without an optimistic-lock column or deferred deletion, so
    /// XPO does not detect concurrent edits to the same movement, and Delete removes the row
    /// outright.
    /// </summary>
    public class Movements : XPLiteObject
    {
        private Guid fMovementId;
        /// <summary>
        /// Key(true) makes XPO generate the Guid when the object is first saved, so callers
        /// normally leave MovementId unset even though the setter allows assigning one before
        /// saving.
        /// </summary>
        [Key(true)]
        public Guid MovementId
        {
            get { return fMovementId; }
            set { SetPropertyValue<Guid>("MovementId", ref fMovementId, value); }
        }

        private Int32 fMovementNumber;
        /// <summary>
        /// Builds one non-unique index over MovementNumber, StoreId, CashRegister and Year, in that
        /// order. Because Unique is false, the database accepts two rows with the same four values,
        /// so these columns are not guarded as a key here. Lookups that filter on MovementNumber
        /// can use the index. Lookups on StoreId alone skip its leading column.
        /// </summary>
        [Indexed("StoreId;CashRegister;Year", Name = "IDX_Movements_NaturalKey", Unique = false)]
        public Int32 MovementNumber
        {
            get { return fMovementNumber; }
            set { SetPropertyValue<Int32>("MovementNumber", ref fMovementNumber, value); }
        }

        private Stores fStoreId;
        /// <summary>
        /// StoreId, RelatedStoreId and CreateStoreId all point at Stores, each under its own
        /// association name. XPO pairs a reference with the collection bearing the same name, so
        /// reusing a name would make two references claim one collection.
        /// </summary>
        [Association("MovementsReferencesStores")]
        public Stores StoreId
        {
            get { return fStoreId; }
            set { SetPropertyValue<Stores>("StoreId", ref fStoreId, value); }
        }

        private Stores fCreateStoreId;
        [Association("MovementsReferencesStores2")]
        public Stores CreateStoreId
        {
            get { return fCreateStoreId; }
            set { SetPropertyValue<Stores>("CreateStoreId", ref fCreateStoreId, value); }
        }

        /// <summary>
        /// Byte, so register numbers run from 0 to 255. An int such as 300 needs an explicit cast,
        /// which wraps to 44 in unchecked code and throws in checked code.
        /// </summary>
        private Byte fCashRegister;
        public Byte CashRegister
        {
            get { return fCashRegister; }
            set { SetPropertyValue<Byte>("CashRegister", ref fCashRegister, value); }
        }

        private Int16 fYear;
        /// <summary>
        /// Int16 holds up to 32767. It is set on its own and is never derived from MovementTime
        /// here.
        /// </summary>
        public Int16 Year
        {
            get { return fYear; }
            set { SetPropertyValue<Int16>("Year", ref fYear, value); }
        }

        private DateTime fMovementTime;
        /// <summary>
        /// Named index on the timestamp so range filters on MovementTime can avoid a full scan.
        /// </summary>
        [Indexed(Name = "iMovementTime_Movements")]
        public DateTime MovementTime
        {
            get { return fMovementTime; }
            set { SetPropertyValue<DateTime>("MovementTime", ref fMovementTime, value); }
        }

        private string fMovementDateISO;
        /// <summary>
        /// The column is sized to eight characters. Nothing in this class keeps it in step with
        /// MovementTime, so both have to be set together by the caller.
        /// </summary>
        [Size(8)]
        public string MovementDateISO
        {
            get { return fMovementDateISO; }
            set { SetPropertyValue<string>("MovementDateISO", ref fMovementDateISO, value); }
        }

        private Causes fCauseId;
        [Association("MovementsReferencesCauses")]
        public Causes CauseId
        {
            get { return fCauseId; }
            set { SetPropertyValue<Causes>("CauseId", ref fCauseId, value); }
        }

        private Styles fStyleId;
        [Association("MovementsReferencesStyles")]
        public Styles StyleId
        {
            get { return fStyleId; }
            set { SetPropertyValue<Styles>("StyleId", ref fStyleId, value); }
        }

        /// <summary>
        /// Non-nullable Char, so a movement that never sets it stores the default character '\0'
        /// rather than null.
        /// </summary>
        private Char fCSO;
        public Char CSO
        {
            get { return fCSO; }
            set { SetPropertyValue<Char>("CSO", ref fCSO, value); }
        }

        private Contacts fRelatedClientId;
        /// <summary>
        /// No Association attribute, so XPO stores a foreign key to Contacts but has no collection
        /// on the other side to keep in step.
        /// </summary>
        public Contacts RelatedClientId
        {
            get { return fRelatedClientId; }
            set { SetPropertyValue<Contacts>("RelatedClientId", ref fRelatedClientId, value); }
        }

        private Companies fRelatedSupplierId;
        [Association("MovementsReferencesCompanies1")]
        public Companies RelatedSupplierId
        {
            get { return fRelatedSupplierId; }
            set { SetPropertyValue<Companies>("RelatedSupplierId", ref fRelatedSupplierId, value); }
        }

        private Stores fRelatedStoreId;
        [Association("MovementsReferencesStores1")]
        public Stores RelatedStoreId
        {
            get { return fRelatedStoreId; }
            set { SetPropertyValue<Stores>("RelatedStoreId", ref fRelatedStoreId, value); }
        }

        /// <summary>
        /// TheoreticalQuantity and Quantity are separate stored columns. Neither is derived from
        /// the other in this class.
        /// </summary>
        private Decimal fTheoreticalQuantity;
        public Decimal TheoreticalQuantity
        {
            get { return fTheoreticalQuantity; }
            set { SetPropertyValue<Decimal>("TheoreticalQuantity", ref fTheoreticalQuantity, value); }
        }

        private Decimal fQuantity;
        public Decimal Quantity
        {
            get { return fQuantity; }
            set { SetPropertyValue<Decimal>("Quantity", ref fQuantity, value); }
        }

        private Decimal fGrossUnitValueVatIncluded;
        /// <summary>
        /// The gross value, the two discount values, and the net values with and without VAT are
        /// independent stored columns. No setter recomputes one from the others, so code that
        /// changes a price or discount has to update the related values itself.
        /// </summary>
        public Decimal GrossUnitValueVatIncluded
        {
            get { return fGrossUnitValueVatIncluded; }
            set { SetPropertyValue<Decimal>("GrossUnitValueVatIncluded", ref fGrossUnitValueVatIncluded, value); }
        }

        private Decimal fTotalDiscountValue;
        public Decimal TotalDiscountValue
        {
            get { return fTotalDiscountValue; }
            set { SetPropertyValue<Decimal>("TotalDiscountValue", ref fTotalDiscountValue, value); }
        }

        private Decimal fRowDiscountValue;
        public Decimal RowDiscountValue
        {
            get { return fRowDiscountValue; }
            set { SetPropertyValue<Decimal>("RowDiscountValue", ref fRowDiscountValue, value); }
        }

        private Decimal fNetUnitValueVatIncluded;
        public Decimal NetUnitValueVatIncluded
        {
            get { return fNetUnitValueVatIncluded; }
            set { SetPropertyValue<Decimal>("NetUnitValueVatIncluded", ref fNetUnitValueVatIncluded, value); }
        }

        private Vats fVatId;
        [Association("MovementsReferencesVats")]
        public Vats VatId
        {
            get { return fVatId; }
            set { SetPropertyValue<Vats>("VatId", ref fVatId, value); }
        }

        private Single fVatRate;
        /// <summary>
        /// Single, unlike the Decimal amounts, so a rate is held as a binary float. Converting it
        /// to Decimal rounds it back, so (decimal)0.1f gives 0.1. Widening it to double keeps the
        /// error, so (double)0.1f gives 0.100000001490116.
        /// </summary>
        public Single VatRate
        {
            get { return fVatRate; }
            set { SetPropertyValue<Single>("VatRate", ref fVatRate, value); }
        }

        private Decimal fNetUnitValueVatExcluded;
        public Decimal NetUnitValueVatExcluded
        {
            get { return fNetUnitValueVatExcluded; }
            set { SetPropertyValue<Decimal>("NetUnitValueVatExcluded", ref fNetUnitValueVatExcluded, value); }
        }

        private Currencies fCurrencyId;
        /// <summary>
        /// Size on a reference property sizes its foreign-key column. The Currencies key stored
        /// here must therefore fit in three characters, and the same holds for
        /// TransactionCurrencyId.
        /// </summary>
        [Size(3)]
        [Association("MovementsReferencesCurrencies")]
        public Currencies CurrencyId
        {
            get { return fCurrencyId; }
            set { SetPropertyValue<Currencies>("CurrencyId", ref fCurrencyId, value); }
        }

        private Decimal? fTransactionUnitValue;
        /// <summary>
        /// Nullable, so null means no transaction-currency value, which is distinct from zero.
        /// TransactionUnitValue, TransactionCurrencyId and ExchangeRate are stored independently,
        /// and nothing here converts between them and the unit values.
        /// </summary>
        public Decimal? TransactionUnitValue
        {
            get { return fTransactionUnitValue; }
            set { SetPropertyValue<Decimal?>("TransactionUnitValue", ref fTransactionUnitValue, value); }
        }

        private Currencies fTransactionCurrencyId;
        [Size(3)]
        [Association("MovementsReferencesCurrencies1")]
        public Currencies TransactionCurrencyId
        {
            get { return fTransactionCurrencyId; }
            set { SetPropertyValue<Currencies>("TransactionCurrencyId", ref fTransactionCurrencyId, value); }
        }

        private Decimal? fExchangeRate;
        public Decimal? ExchangeRate
        {
            get { return fExchangeRate; }
            set { SetPropertyValue<Decimal?>("ExchangeRate", ref fExchangeRate, value); }
        }

        private PurchaseOrderStyles fPurchaseOrderStyleGuid;
        [Association("MovementsReferencesPurchaseOrderStyles")]
        public PurchaseOrderStyles PurchaseOrderStyleGuid
        {
            get { return fPurchaseOrderStyleGuid; }
            set { SetPropertyValue<PurchaseOrderStyles>("PurchaseOrderStyleGuid", ref fPurchaseOrderStyleGuid, value); }
        }

        private Int32? fEntranceNumber;
        public Int32? EntranceNumber
        {
            get { return fEntranceNumber; }
            set { SetPropertyValue<Int32?>("EntranceNumber", ref fEntranceNumber, value); }
        }

        private DateTime fEntranceDate;
        /// <summary>
        /// Non-nullable, unlike DocumentDate, so an unset EntranceDate holds DateTime.MinValue
        /// instead of null. Queries for missing dates must test for that value. The same applies to
        /// InvoiceDate.
        /// </summary>
        public DateTime EntranceDate
        {
            get { return fEntranceDate; }
            set { SetPropertyValue<DateTime>("EntranceDate", ref fEntranceDate, value); }
        }

        private EntranceGoodsOrderDetails fEntranceGoodsOrderDetailId;
        [Association("MovementsReferencesEntranceGoodsOrderDetails")]
        public EntranceGoodsOrderDetails EntranceGoodsOrderDetailId
        {
            get { return fEntranceGoodsOrderDetailId; }
            set { SetPropertyValue<EntranceGoodsOrderDetails>("EntranceGoodsOrderDetailId", ref fEntranceGoodsOrderDetailId, value); }
        }

        private DeliveryDocumentDetails fEntranceGoodsDeliveryDetailId;
        /// <summary>
        /// EntranceGoodsDeliveryDetailId and DeliveryDocumentDetailsId both reference
        /// DeliveryDocumentDetails under different association names, so each pairs with its own
        /// collection there and the two can point at different rows.
        /// </summary>
        [Association("MovementsReferencesDeliveryDocumentDetails")]
        public DeliveryDocumentDetails EntranceGoodsDeliveryDetailId
        {
            get { return fEntranceGoodsDeliveryDetailId; }
            set { SetPropertyValue<DeliveryDocumentDetails>("EntranceGoodsDeliveryDetailId", ref fEntranceGoodsDeliveryDetailId, value); }
        }

        private string fDocumentNumber;
        [Size(50)]
        public string DocumentNumber
        {
            get { return fDocumentNumber; }
            set { SetPropertyValue<string>("DocumentNumber", ref fDocumentNumber, value); }
        }

        private DateTime? fDocumentDate;
        public DateTime? DocumentDate
        {
            get { return fDocumentDate; }
            set { SetPropertyValue<DateTime?>("DocumentDate", ref fDocumentDate, value); }
        }

        private DeliveryDocumentDetails fDeliveryDocumentDetailsId;
        [Association("MovementsReferencesDeliveryDocumentDetails1")]
        public DeliveryDocumentDetails DeliveryDocumentDetailsId
        {
            get { return fDeliveryDocumentDetailsId; }
            set { SetPropertyValue<DeliveryDocumentDetails>("DeliveryDocumentDetailsId", ref fDeliveryDocumentDetailsId, value); }
        }

        private Inventories fInventoryId;
        [Association("MovementsReferencesInventories")]
        public Inventories InventoryId
        {
            get { return fInventoryId; }
            set { SetPropertyValue<Inventories>("InventoryId", ref fInventoryId, value); }
        }

        private string fInvoiceNumber;
        [Size(50)]
        public string InvoiceNumber
        {
            get { return fInvoiceNumber; }
            set { SetPropertyValue<string>("InvoiceNumber", ref fInvoiceNumber, value); }
        }

        private DateTime fInvoiceDate;
        public DateTime InvoiceDate
        {
            get { return fInvoiceDate; }
            set { SetPropertyValue<DateTime>("InvoiceDate", ref fInvoiceDate, value); }
        }

        private Promotions fPromotionId;
        [Association("MovementsReferencesPromotions")]
        public Promotions PromotionId
        {
            get { return fPromotionId; }
            set { SetPropertyValue<Promotions>("PromotionId", ref fPromotionId, value); }
        }

        private SecuritySystemUser fCashierUserId;
        /// <summary>
        /// Cashier and salesman both reference SecuritySystemUser under distinct association names,
        /// so each pairs with its own collection on the user side.
        /// </summary>
        [Association("MovementsReferencesSecuritySystemUser")]
        public SecuritySystemUser CashierUserId
        {
            get { return fCashierUserId; }
            set { SetPropertyValue<SecuritySystemUser>("CashierUserId", ref fCashierUserId, value); }
        }

        private SecuritySystemUser fSalesmanUserId;
        [Association("MovementsReferencesSecuritySystemUser1")]
        public SecuritySystemUser SalesmanUserId
        {
            get { return fSalesmanUserId; }
            set { SetPropertyValue<SecuritySystemUser>("SalesmanUserId", ref fSalesmanUserId, value); }
        }

        private FidelityCards fFidelityCardId;
        /// <summary>
        /// Plain reference with no association, so XPO keeps no collection of movements on
        /// FidelityCards in step with it.
        /// </summary>
        public FidelityCards FidelityCardId
        {
            get { return fFidelityCardId; }
            set { SetPropertyValue<FidelityCards>("FidelityCardId", ref fFidelityCardId, value); }
        }

        private Receipts fReceiptId;
        [Association("MovementsReferencesReceipts")]
        public Receipts ReceiptId
        {
            get { return fReceiptId; }
            set { SetPropertyValue<Receipts>("ReceiptId", ref fReceiptId, value); }
        }

        private Int32 fReceiptNumber;
        /// <summary>
        /// Stored beside the ReceiptId reference rather than read from it, so it can disagree with
        /// the referenced receipt if only one of them is set.
        /// </summary>
        public Int32 ReceiptNumber
        {
            get { return fReceiptNumber; }
            set { SetPropertyValue<Int32>("ReceiptNumber", ref fReceiptNumber, value); }
        }

        private Int16 fReceiptRowIndex;
        /// <summary>
        /// Int16, so a row index above 32767 does not fit.
        /// </summary>
        public Int16 ReceiptRowIndex
        {
            get { return fReceiptRowIndex; }
            set { SetPropertyValue<Int16>("ReceiptRowIndex", ref fReceiptRowIndex, value); }
        }

        private Decimal? fOriginalProductPrice;
        /// <summary>
        /// The four Original* values are nullable, so null means no value was recorded, which is
        /// different from a zero price or discount.
        /// </summary>
        public Decimal? OriginalProductPrice
        {
            get { return fOriginalProductPrice; }
            set { SetPropertyValue<Decimal?>("OriginalProductPrice", ref fOriginalProductPrice, value); }
        }

        private Decimal? fOriginalProductDiscount;
        public Decimal? OriginalProductDiscount
        {
            get { return fOriginalProductDiscount; }
            set { SetPropertyValue<Decimal?>("OriginalProductDiscount", ref fOriginalProductDiscount, value); }
        }

        private Decimal? fOriginalPromoPrice;
        public Decimal? OriginalPromoPrice
        {
            get { return fOriginalPromoPrice; }
            set { SetPropertyValue<Decimal?>("OriginalPromoPrice", ref fOriginalPromoPrice, value); }
        }

        private Decimal? fOriginalPromoDiscount;
        public Decimal? OriginalPromoDiscount
        {
            get { return fOriginalPromoDiscount; }
            set { SetPropertyValue<Decimal?>("OriginalPromoDiscount", ref fOriginalPromoDiscount, value); }
        }

        private Boolean fIsConnectedToRegister;
        public Boolean IsConnectedToRegister
        {
            get { return fIsConnectedToRegister; }
            set { SetPropertyValue<Boolean>("IsConnectedToRegister", ref fIsConnectedToRegister, value); }
        }

        private Char? fInvoiceCheckState;
        /// <summary>
        /// Nullable Char: null and every character are distinct states, and no allowed set of
        /// values is checked here.
        /// </summary>
        public Char? InvoiceCheckState
        {
            get { return fInvoiceCheckState; }
            set { SetPropertyValue<Char?>("InvoiceCheckState", ref fInvoiceCheckState, value); }
        }

        private Guid? fReturnProductMovementId;
        /// <summary>
        /// A raw Guid column, not a reference, so XPO loads no related Movements object and
        /// enforces no foreign key. The index only speeds up finding the movements that point at a
        /// given id.
        /// </summary>
        [Indexed(Name = "IDX_Movements_ReturnProductMovementId", Unique = false)]
        public Guid? ReturnProductMovementId
        {
            get { return fReturnProductMovementId; }
            set { SetPropertyValue<Guid?>("ReturnProductMovementId", ref fReturnProductMovementId, value); }
        }

        private ReturnProductReasons fReturnProductReasonId;
        [Association("MovementsReferencesReturnProductReasons")]
        public ReturnProductReasons ReturnProductReasonId
        {
            get { return fReturnProductReasonId; }
            set { SetPropertyValue<ReturnProductReasons>("ReturnProductReasonId", ref fReturnProductReasonId, value); }
        }

        private String fReturnProductBarcode;
        [Size(50)]
        public String ReturnProductBarcode
        {
            get { return fReturnProductBarcode; }
            set { SetPropertyValue<String>("ReturnProductBarcode", ref fReturnProductBarcode, value); }
        }

        private DateTime fSystemTime;
        public DateTime SystemTime
        {
            get { return fSystemTime; }
            set { SetPropertyValue<DateTime>("SystemTime", ref fSystemTime, value); }
        }

        private DateTime fTransferredTime;
        /// <summary>
        /// Indexed so queries by transfer time can avoid a full scan. ProcessedTime and
        /// ReceivedTime carry no index.
        /// </summary>
        [Indexed(Name = "IDX_Movements_TransferredTime", Unique = false)]
        public DateTime TransferredTime
        {
            get { return fTransferredTime; }
            set { SetPropertyValue<DateTime>("TransferredTime", ref fTransferredTime, value); }
        }

        private DateTime fProcessedTime;
        public DateTime ProcessedTime
        {
            get { return fProcessedTime; }
            set { SetPropertyValue<DateTime>("ProcessedTime", ref fProcessedTime, value); }
        }

        private String fMovementType;
        /// <summary>
        /// Free text limited to ten characters. No values are enforced in this class.
        /// </summary>
        [Size(10)]
        public String MovementType
        {
            get { return fMovementType; }
            set { SetPropertyValue<String>("MovementType", ref fMovementType, value); }
        }

        private String fNotes;
        [Size(500)]
        public String Notes
        {
            get { return fNotes; }
            set { SetPropertyValue<String>("Notes", ref fNotes, value); }
        }

        /// <summary>
        /// The calendar day of MovementTime, read from it rather than stored.
        /// </summary>
        [Indexed(Name = "IDX_MovementsDate", Unique = false)]
        [PersistentAlias("GetDate(MovementTime)")]
        public DateTime MovementDate
        {
            // Queries and sorting use the alias expression, which the database evaluates, while
            // code reading the property gets MovementTime.Date. For example, 18:45 on a given day
            // yields that day at 00:00 both ways. Changing the getter or the alias without the
            // other makes in-memory results and query results differ.
            get { return MovementTime.Date; }
        }

        private DateTime fModifyTime;
        /// <summary>
        /// Indexed for range queries by modification time. Nothing in this class updates it on
        /// save, so callers set it.
        /// </summary>
        [Indexed(Name = "iModifyTime_Movements", Unique = false)]
        public DateTime ModifyTime
        {
            get { return fModifyTime; }
            set { SetPropertyValue<DateTime>("ModifyTime", ref fModifyTime, value); }
        }

        private Guid? fB2BInvoiceId;
        /// <summary>
        /// A raw Guid rather than a reference, so there is no navigation to an invoice object and
        /// no foreign key. The two B2B amounts beside it are nullable and independent of the other
        /// unit values.
        /// </summary>
        public Guid? B2BInvoiceId
        {
            get { return fB2BInvoiceId; }
            set { SetPropertyValue<Guid?>("B2BInvoiceId", ref fB2BInvoiceId, value); }
        }

        private Decimal? fB2BGrossUnitValue;
        public Decimal? B2BGrossUnitValue
        {
            get { return fB2BGrossUnitValue; }
            set { SetPropertyValue<Decimal?>("B2BGrossUnitValue", ref fB2BGrossUnitValue, value); }
        }

        private Decimal? fB2BDiscount;
        public Decimal? B2BDiscount
        {
            get { return fB2BDiscount; }
            set { SetPropertyValue<Decimal?>("B2BDiscount", ref fB2BDiscount, value); }
        }

        private Seasons fSeasonId;
        /// <summary>
        /// Carries both an association and a named index, so lookups by season use the index and
        /// the reference pairs with a collection on Seasons.
        /// </summary>
        [Association("MovementsReferencesSeasons")]
        [Indexed(Name = "IDX_Movements_Seasons", Unique = false)]
        public Seasons SeasonId
        {
            get { return fSeasonId; }
            set { SetPropertyValue<Seasons>("SeasonId", ref fSeasonId, value); }
        }

        private String fBarcode;
        [Size(50)]
        public String Barcode
        {
            get { return fBarcode; }
            set { SetPropertyValue<String>("Barcode", ref fBarcode, value); }
        }

        /// <summary>
        /// FetchOnly makes XPO read this column on load but leave it out of inserts and updates, so
        /// its value comes from the database side. After Quantity or a price changes, the in-memory
        /// value stays stale until the object is reloaded.
        /// </summary>
        [FetchOnly]
        [Persistent("NetRowValueVatIncluded")]
        private Decimal fNetRowValueVatIncluded;
        /// <summary>
        /// The alias maps criteria and sorting on NetRowValueVatIncluded to the fetched field, so
        /// queries can use the property even though it has no setter.
        /// </summary>
        [PersistentAlias("fNetRowValueVatIncluded")]
        public Decimal NetRowValueVatIncluded
        {
            get { return fNetRowValueVatIncluded; }
        }

        private Companies fRelatedCompanyId;
        [Association("MovementsReferencesCompanies")]
        public Companies RelatedCompanyId
        {
            get { return fRelatedCompanyId; }
            set { SetPropertyValue<Companies>("RelatedCompanyId", ref fRelatedCompanyId, value); }
        }

        private Decimal fNetUnitCostVatExcluded;
        public Decimal NetUnitCostVatExcluded
        {
            get { return fNetUnitCostVatExcluded; }
            set { SetPropertyValue<Decimal>("NetUnitCostVatExcluded", ref fNetUnitCostVatExcluded, value); }
        }

        private Decimal fNetRowCostVatExcluded;
        public Decimal NetRowCostVatExcluded
        {
            get { return fNetRowCostVatExcluded; }
        }

        private Decimal fMovementValueVatExcluded;
        /// <summary>
        /// MovementValueVatExcluded and MovementValueIncludingRowDiscounts are stored totals.
        /// Neither is computed from quantity and unit values in this class.
        /// </summary>
        public Decimal MovementValueVatExcluded
        {
            get { return fMovementValueVatExcluded; }
            set { SetPropertyValue<Decimal>("MovementValueVatExcluded", ref fMovementValueVatExcluded, value); }
        }

        private StoreOrderDetails fStoreOrderDetailId;
        [Association("MovementsReferencesStoreOrderDetails")]
        public StoreOrderDetails StoreOrderDetailId
        {
            get { return fStoreOrderDetailId; }
            set { SetPropertyValue<StoreOrderDetails>("StoreOrderDetailId", ref fStoreOrderDetailId, value); }
        }

        private DateTime fReceivedTime;
        public DateTime ReceivedTime
        {
            get { return fReceivedTime; }
            set { SetPropertyValue<DateTime>("ReceivedTime", ref fReceivedTime, value); }
        }

        private Vats fOriginalVatId;
        /// <summary>
        /// OriginalVatId uses its own association name so it does not collide with VatId on Vats.
        /// OriginalVatRate beside it is a nullable Single, separate from VatRate.
        /// </summary>
        [Association("MovementsReferencesVats1")]
        public Vats OriginalVatId
        {
            get { return fOriginalVatId; }
            set { SetPropertyValue<Vats>("OriginalVatId", ref fOriginalVatId, value); }
        }

        private Single? fOriginalVatRate;
        public Single? OriginalVatRate
        {
            get { return fOriginalVatRate; }
            set { SetPropertyValue<Single?>("OriginalVatRate", ref fOriginalVatRate, value); }
        }

        private Guid? fOrderDetailId;
        /// <summary>
        /// A raw Guid, so it neither loads nor validates an order-detail object.
        /// </summary>
        public Guid? OrderDetailId
        {
            get { return fOrderDetailId; }
            set { SetPropertyValue<Guid?>("OrderDetailId", ref fOrderDetailId, value); }
        }

        private DateTime fDownloadEnableTime;
        /// <summary>
        /// Named index on DownloadEnableTime, so filters on that time can use it.
        /// </summary>
        [Indexed(Name = "IDX_Movements_TransferDownTime", Unique = false)]
        public DateTime DownloadEnableTime
        {
            get { return fDownloadEnableTime; }
            set { SetPropertyValue<DateTime>("DownloadEnableTime", ref fDownloadEnableTime, value); }
        }

        private FiscalExpenseTypes fFiscalExpenseTypeId;
        [Association("MovementsReferencesFiscalExpenseTypes")]
        public FiscalExpenseTypes FiscalExpenseTypeId
        {
            get { return fFiscalExpenseTypeId; }
            set { SetPropertyValue<FiscalExpenseTypes>("FiscalExpenseTypeId", ref fFiscalExpenseTypeId, value); }
        }

        private Boolean? fMedicalDevice;
        /// <summary>
        /// Nullable Boolean, so there are three states: true, false, and null for not recorded.
        /// </summary>
        public Boolean? MedicalDevice
        {
            get { return fMedicalDevice; }
            set { SetPropertyValue<Boolean?>("MedicalDevice", ref fMedicalDevice, value); }
        }

        private WarehouseTypes fWarehouseTypeId;
        [Association("MovementsReferencesWarehouseTypes")]
        public WarehouseTypes WarehouseTypeId
        {
            get { return fWarehouseTypeId; }
            set { SetPropertyValue<WarehouseTypes>("WarehouseTypeId", ref fWarehouseTypeId, value); }
        }

        private Single? fReceiptVatRate;
        public Single? ReceiptVatRate
        {
            get { return fReceiptVatRate; }
            set { SetPropertyValue<Single?>("ReceiptVatRate", ref fReceiptVatRate, value); }
        }

        private Int32? fRowID;
        /// <summary>
        /// Nullable, so null means no row id was set, which is distinct from 0.
        /// </summary>
        public Int32? RowID
        {
            get { return fRowID; }
            set { SetPropertyValue<Int32?>("RowID", ref fRowID, value); }
        }

        private Decimal fMovementValueIncludingRowDiscounts;
        public Decimal MovementValueIncludingRowDiscounts
        {
            get { return fMovementValueIncludingRowDiscounts; }
            set { SetPropertyValue<Decimal>("MovementValueIncludingRowDiscounts", ref fMovementValueIncludingRowDiscounts, value); }
        }

        private Int32? fOriginalReceiptNumber;
        /// <summary>
        /// The original receipt's date and time are two separate nullable columns with no code
        /// joining them, so either can be null while the other is set.
        /// </summary>
        public Int32? OriginalReceiptNumber
        {
            get { return fOriginalReceiptNumber; }
            set { SetPropertyValue<Int32?>("OriginalReceiptNumber", ref fOriginalReceiptNumber, value); }
        }

        private DateTime? fOriginalReceiptDate;
        public DateTime? OriginalReceiptDate
        {
            get { return fOriginalReceiptDate; }
            set { SetPropertyValue<DateTime?>("OriginalReceiptDate", ref fOriginalReceiptDate, value); }
        }

        private DateTime? fOriginalReceiptTime;
        public DateTime? OriginalReceiptTime
        {
            get { return fOriginalReceiptTime; }
            set { SetPropertyValue<DateTime?>("OriginalReceiptTime", ref fOriginalReceiptTime, value); }
        }

        /// <summary>
        /// Plain reference with no Association attribute, like RelatedClientId.
        /// </summary>
        private Receipts fGlobalOriginDocumentId;
        /// <summary>
        /// Because of that, it can point at a different Receipts row than ReceiptId, and nothing
        /// here ties the two together.
        /// </summary>
        public Receipts GlobalOriginDocumentId
        {
            get { return fGlobalOriginDocumentId; }
            set { SetPropertyValue<Receipts>("GlobalOriginDocumentId", ref fGlobalOriginDocumentId, value); }
        }

        [Association("MovementDiscountsReferencesMovements")]
        public XPCollection<MovementDiscounts> MovementDiscountsCollection
        {
            // GetCollection loads the MovementDiscounts rows whose back-reference carries the same
            // association name. nameof keeps the string argument matching the property name if the
            // property is renamed.
            get { return GetCollection<MovementDiscounts>(nameof(MovementDiscountsCollection)); }
        }

        [Association("MovementSNReferencesMovements")]
        public XPCollection<MovementSN> MovementSNs { get { return GetCollection<MovementSN>(nameof(MovementSNs)); } }

        /// <summary>
        /// XPO calls this Session constructor both when creating new movements and when loading
        /// stored ones.
        /// </summary>
        public Movements(Session session) : base(session) { }
        /// <summary>
        /// Runs only for objects created in code, not for loaded ones, so defaults for new
        /// movements belong here. It adds nothing to the base.
        /// </summary>
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
