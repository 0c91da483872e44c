/*
 * Maps store-side tables to DevExpress XPO persistent classes. These cover store clusters and
 * their member stores, day closes with their VAT breakdown, store increment sets, store layouts,
 * and store orders with their detail and export rows. Every class derives from XPLiteObject and
 * passes each field-backed setter through SetPropertyValue, so XPO records the change and writes
 * it when the owning Session or UnitOfWork commits. A reference marked with an Association
 * attribute pairs with an XPCollection on the other class, which XPO loads from the same Session.
 * Objects can only be created with a Session, and linked objects must belong to that same Session.
 * No setter computes or checks a value: totals, rates and quantities are stored exactly as
 * assigned.
 */
using System;
using System.Drawing;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;

namespace ZalleVel.MELRATRA {
    /// <summary>
    /// Places one store in one cluster with its own Rate, Priority and Weight. These rows sit in
    /// the cluster's aggregated collection, so deleting the StoreClusters object deletes them along
    /// with it.
    /// </summary>
    public class StoreClusterDetails : XPLiteObject {
        int fStoreClusterDetailId;
        [Key(true)]
        public int StoreClusterDetailId {
            get { return fStoreClusterDetailId; }
            set { SetPropertyValue(nameof(StoreClusterDetailId), ref fStoreClusterDetailId, value); }
        }
        StoreClusters fStoreClusterId;
        /// <summary>
        /// Builds a unique index over StoreClusterId plus StoreId when XPO creates the schema, so a
        /// store can be listed only once in a given cluster. For example, two rows pairing cluster
        /// 4 with store 17 fail at commit with a database constraint error, while store 17 may
        /// still appear in other clusters.
        /// </summary>
        [Indexed(@"StoreId", Name = @"Idx_StoredClusterDetails_StoreClusterIdStoreId", Unique = true), Association(@"StoreClusterDetailsReferencesStoreClusters")]
        public StoreClusters StoreClusterId {
            get { return fStoreClusterId; }
            set { SetPropertyValue(nameof(StoreClusterId), ref fStoreClusterId, value); }
        }
        Stores fStoreId;
        [Association(@"StoreClusterDetailsReferencesStores")]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        /// <summary>
        /// Rate, Priority and Weight are nullable, so null means no value was set and differs from
        /// 0. Code that does arithmetic on them has to handle null first.
        /// </summary>
        int? fRate;
        public int? Rate {
            get { return fRate; }
            set { SetPropertyValue(nameof(Rate), ref fRate, value); }
        }
        int? fPriority;
        public int? Priority {
            get { return fPriority; }
            set { SetPropertyValue(nameof(Priority), ref fPriority, value); }
        }
        int? fWeight;
        public int? Weight {
            get { return fWeight; }
            set { SetPropertyValue(nameof(Weight), ref fWeight, value); }
        }

        /// <summary>
        /// XPO calls this constructor both when loading an existing row and when code creates a new
        /// object, so it must stay free of defaults meant only for new rows.
        /// </summary>
        public StoreClusterDetails(Session session) : base(session) { }
        /// <summary>
        /// AfterConstruction runs only for newly created objects, not for loaded ones. Defaults for
        /// a new row belong here, after the base call.
        /// </summary>
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// A named, coded group of stores. Its members are the StoreClusterDetails rows in
    /// StoreClusterDetailsCollection, and the cluster category, purchase-order products, report
    /// subscriptions and buyer-plan stores refer to it.
    /// </summary>
    public class StoreClusters : XPLiteObject {
        int fStoreClusterId;
        [Key(true)]
        public int StoreClusterId {
            get { return fStoreClusterId; }
            set { SetPropertyValue(nameof(StoreClusterId), ref fStoreClusterId, value); }
        }
        string fName;
        [Size(500)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue(nameof(Name), ref fName, value); }
        }
        string fCode;
        /// <summary>
        /// Size sets the column length XPO uses when it creates the schema: Code gets 20
        /// characters, Name 500 and Notes 1000.
        /// </summary>
        [Size(20)]
        public string Code {
            get { return fCode; }
            set { SetPropertyValue(nameof(Code), ref fCode, value); }
        }
        string fNotes;
        [Size(1000)]
        public string Notes {
            get { return fNotes; }
            set { SetPropertyValue(nameof(Notes), ref fNotes, value); }
        }
        ClusterCategories fClusterCategoryId;
        [Association(@"StoreClustersReferencesClusterCategories")]
        public ClusterCategories ClusterCategoryId {
            get { return fClusterCategoryId; }
            set { SetPropertyValue(nameof(ClusterCategoryId), ref fClusterCategoryId, value); }
        }
        /// <summary>
        /// The cluster-level Rate and Weight are stored separately from the per-member values in
        /// StoreClusterDetails. Nothing here copies one into the other, so changing the cluster's
        /// Rate leaves every member's Rate unchanged.
        /// </summary>
        int? fRate;
        public int? Rate {
            get { return fRate; }
            set { SetPropertyValue(nameof(Rate), ref fRate, value); }
        }
        int? fWeight;
        public int? Weight {
            get { return fWeight; }
            set { SetPropertyValue(nameof(Weight), ref fWeight, value); }
        }
        /// <summary>
        /// GetCollection loads the associated rows from this object's Session when the property is
        /// first used. Only the details collection is aggregated, so purchase-order products,
        /// subscriptions and buyer-plan stores are not deleted together with the cluster.
        /// </summary>
        [Association(@"PurchaseOrderProductsReferencesStoreClusters")]
        public XPCollection<PurchaseOrderProducts> PurchaseOrderProductsCollection { get { return GetCollection<PurchaseOrderProducts>(nameof(PurchaseOrderProductsCollection)); } }
        [Association(@"ReportSubscriptionsReferencesStoreClusters")]
        public XPCollection<ReportSubscriptions> ReportSubscriptionsCollection { get { return GetCollection<ReportSubscriptions>(nameof(ReportSubscriptionsCollection)); } }
        /// <summary>
        /// Aggregated ties the details' lifetime to this cluster. Deleting the cluster deletes
        /// every detail in this collection, and the unique index on the detail side keeps one row
        /// per store here.
        /// </summary>
        [Association(@"StoreClusterDetailsReferencesStoreClusters"), Aggregated]
        public XPCollection<StoreClusterDetails> StoreClusterDetailsCollection { get { return GetCollection<StoreClusterDetails>(nameof(StoreClusterDetailsCollection)); } }
        [Association(@"BuyerPlanStoresReferencesStoreClusters")]
        public XPCollection<BuyerPlanStores> BuyerPlanStoresCollection { get { return GetCollection<BuyerPlanStores>(nameof(BuyerPlanStoresCollection)); } }

        public StoreClusters(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// Records one close of a store's day. It holds the user, a CashRegister number, timestamps,
    /// sales and cash-difference totals and an optional binary document. VAT lines, money movements
    /// and accountant registrations attach to it, and ReceiptIds queries the receipts that point at
    /// it.
    /// </summary>
    public class StoreDayCloses : XPLiteObject {
        /// <summary>
        /// With Key(true) on a Guid, XPO generates the key itself instead of reading an identity
        /// value back from the database, unlike the int keys of the cluster classes.
        /// </summary>
        Guid fStoreDayCloseId;
        [Key(true)]
        public Guid StoreDayCloseId {
            get { return fStoreDayCloseId; }
            set { SetPropertyValue(nameof(StoreDayCloseId), ref fStoreDayCloseId, value); }
        }
        Stores fStoreId;
        [Association(@"StoreDayClosesReferencesStores")]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        DateTime fDay;
        public DateTime Day {
            get { return fDay; }
            set { SetPropertyValue(nameof(Day), ref fDay, value); }
        }
        SecuritySystemUser fUserId;
        [Association(@"StoreDayClosesReferencesSecuritySystemUser")]
        public SecuritySystemUser UserId {
            get { return fUserId; }
            set { SetPropertyValue(nameof(UserId), ref fUserId, value); }
        }
        /// <summary>
        /// CertifyTime, TransferTime, RegistrationTime and ReceivedTime are non-nullable, so on a
        /// new object an event that has not happened holds DateTime's default value rather than
        /// null. Only OpenDayTime below can be null.
        /// </summary>
        DateTime fCertifyTime;
        public DateTime CertifyTime {
            get { return fCertifyTime; }
            set { SetPropertyValue(nameof(CertifyTime), ref fCertifyTime, value); }
        }
        DateTime fTransferTime;
        public DateTime TransferTime {
            get { return fTransferTime; }
            set { SetPropertyValue(nameof(TransferTime), ref fTransferTime, value); }
        }
        string fNotes;
        [Size(500)]
        public string Notes {
            get { return fNotes; }
            set { SetPropertyValue(nameof(Notes), ref fNotes, value); }
        }
        DateTime fRegistrationTime;
        public DateTime RegistrationTime {
            get { return fRegistrationTime; }
            set { SetPropertyValue(nameof(RegistrationTime), ref fRegistrationTime, value); }
        }
        /// <summary>
        /// A byte limits the register number to 0–255. Assigning from an int needs an explicit
        /// cast, which wraps or throws depending on the checked context.
        /// </summary>
        byte fCashRegister;
        public byte CashRegister {
            get { return fCashRegister; }
            set { SetPropertyValue(nameof(CashRegister), ref fCashRegister, value); }
        }
        /// <summary>
        /// Delayed keeps this unlimited-size (Size(-1)) binary out of the normal row load.
        /// GetDelayedPropertyValue fetches it on first read and SetDelayedPropertyValue marks it
        /// changed, so loading a list of closes does not pull every document.
        /// </summary>
        [Delayed(true), MemberDesignTimeVisibility(true), Size(-1)]
        public byte[] Document {
            get { return GetDelayedPropertyValue<byte[]>(nameof(Document)); }
            set { SetDelayedPropertyValue(nameof(Document), value); }
        }
        /// <summary>
        /// CashDifferenceValue and NetSalesValue are stored as assigned. Nothing here sums them
        /// from the VAT lines or the money movements, so a writer must keep them in step.
        /// </summary>
        decimal fCashDifferenceValue;
        public decimal CashDifferenceValue {
            get { return fCashDifferenceValue; }
            set { SetPropertyValue(nameof(CashDifferenceValue), ref fCashDifferenceValue, value); }
        }
        int? fRegistrationNumber;
        public int? RegistrationNumber {
            get { return fRegistrationNumber; }
            set { SetPropertyValue(nameof(RegistrationNumber), ref fRegistrationNumber, value); }
        }
        decimal fNetSalesValue;
        public decimal NetSalesValue {
            get { return fNetSalesValue; }
            set { SetPropertyValue(nameof(NetSalesValue), ref fNetSalesValue, value); }
        }
        DateTime fReceivedTime;
        public DateTime ReceivedTime {
            get { return fReceivedTime; }
            set { SetPropertyValue(nameof(ReceivedTime), ref fReceivedTime, value); }
        }
        /// <summary>
        /// OpenDayTime is the only nullable time on a close, so null here cleanly means no opening
        /// time was recorded.
        /// </summary>
        DateTime? fOpenDayTime;
        public DateTime? OpenDayTime {
            get { return fOpenDayTime; }
            set { SetPropertyValue(nameof(OpenDayTime), ref fOpenDayTime, value); }
        }
        /// <summary>
        /// None of these three collections is aggregated, so deleting a close does not delete its
        /// money movements, VAT lines or accountant registrations along with it.
        /// </summary>
        [Association(@"MoneyMovementsReferencesStoreDayCloses")]
        public XPCollection<MoneyMovements> MoneyMovementsCollection { get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection)); } }
        [Association(@"StoreDayCloseVatsReferencesStoreDayCloses")]
        public XPCollection<StoreDayCloseVats> StoreDayCloseVatsCollection { get { return GetCollection<StoreDayCloseVats>(nameof(StoreDayCloseVatsCollection)); } }
        [Association(@"AccountantRegistrationsReferencesStoreDayCloses")]
        public XPCollection<AccountantRegistrations> AccountantRegistrationsCollection { get { return GetCollection<AccountantRegistrations>(nameof(AccountantRegistrationsCollection)); } }
        /// <summary>
        /// The receipts of this close, those whose StoreDayCloseId is this close; read on each access.
        /// </summary>
        public XPCollection<Receipts> ReceiptIds { get { return new XPCollection<Receipts>(Session, CriteriaOperator.Parse("StoreDayCloseId = ?", this)); } }

        public StoreDayCloses(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// One VAT line of a day close. For a Vats entry and a DocumentType it holds the rate, the
    /// VAT-excluded amount, the VAT amount and the VAT-included amount, plus the PC and FP
    /// VAT-included values.
    /// </summary>
    public class StoreDayCloseVats : XPLiteObject {
        Guid fStoreDayCloseVatId;
        [Key(true)]
        public Guid StoreDayCloseVatId {
            get { return fStoreDayCloseVatId; }
            set { SetPropertyValue(nameof(StoreDayCloseVatId), ref fStoreDayCloseVatId, value); }
        }
        StoreDayCloses fStoreDayCloseId;
        [Association(@"StoreDayCloseVatsReferencesStoreDayCloses")]
        public StoreDayCloses StoreDayCloseId {
            get { return fStoreDayCloseId; }
            set { SetPropertyValue(nameof(StoreDayCloseId), ref fStoreDayCloseId, value); }
        }
        Vats fVatId;
        [Association(@"StoreDayCloseVatsReferencesVats")]
        public Vats VatId {
            get { return fVatId; }
            set { SetPropertyValue(nameof(VatId), ref fVatId, value); }
        }
        /// <summary>
        /// VatRate is a float while the amounts are decimal, so combining them needs an explicit
        /// conversion such as (decimal)VatRate. The rate is a column of this row, so later edits to
        /// the referenced Vats entry do not change it by themselves.
        /// </summary>
        float fVatRate;
        public float VatRate {
            get { return fVatRate; }
            set { SetPropertyValue(nameof(VatRate), ref fVatRate, value); }
        }
        /// <summary>
        /// Nothing enforces ValueVatExcluded + VatValue = ValueVatIncluded, because each setter
        /// stores only its own value. A writer that sets 100, 22 and 122 must keep the three
        /// consistent itself.
        /// </summary>
        decimal fVatValue;
        public decimal VatValue {
            get { return fVatValue; }
            set { SetPropertyValue(nameof(VatValue), ref fVatValue, value); }
        }
        decimal fValueVatExcluded;
        public decimal ValueVatExcluded {
            get { return fValueVatExcluded; }
            set { SetPropertyValue(nameof(ValueVatExcluded), ref fValueVatExcluded, value); }
        }
        decimal fValueVatIncluded;
        public decimal ValueVatIncluded {
            get { return fValueVatIncluded; }
            set { SetPropertyValue(nameof(ValueVatIncluded), ref fValueVatIncluded, value); }
        }
        /// <summary>
        /// DocumentType is a single char column; on a new object it holds '\0' until it is set.
        /// </summary>
        char fDocumentType;
        public char DocumentType {
            get { return fDocumentType; }
            set { SetPropertyValue(nameof(DocumentType), ref fDocumentType, value); }
        }
        /// <summary>
        /// PCValueVatIncluded and FPValueVatIncluded are stored independently of ValueVatIncluded.
        /// No code here adds them up or compares them.
        /// </summary>
        decimal fPCValueVatIncluded;
        public decimal PCValueVatIncluded {
            get { return fPCValueVatIncluded; }
            set { SetPropertyValue(nameof(PCValueVatIncluded), ref fPCValueVatIncluded, value); }
        }
        decimal fFPValueVatIncluded;
        public decimal FPValueVatIncluded {
            get { return fFPValueVatIncluded; }
            set { SetPropertyValue(nameof(FPValueVatIncluded), ref fFPValueVatIncluded, value); }
        }

        public StoreDayCloseVats(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// Assigns one store an IncrementRate inside a StoreIncrements set. The unnamed associations
    /// are paired by type, so StoreIncrementId pairs with
    /// StoreIncrements.StoreIncrementDetailsCollection.
    /// </summary>
    public class StoreIncrementDetails : XPLiteObject {
        int fStoreIncrementDetailId;
        [Key(true)]
        public int StoreIncrementDetailId {
            get { return fStoreIncrementDetailId; }
            set { SetPropertyValue(nameof(StoreIncrementDetailId), ref fStoreIncrementDetailId, value); }
        }
        StoreIncrements fStoreIncrementId;
        [Association]
        public StoreIncrements StoreIncrementId {
            get { return fStoreIncrementId; }
            set { SetPropertyValue(nameof(StoreIncrementId), ref fStoreIncrementId, value); }
        }
        Stores fStoreId;
        [Association]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        /// <summary>
        /// IncrementRate is not range-checked, so zero or negative values are stored as given.
        /// Unlike the cluster details there is no unique index, so one store can appear twice in
        /// the same set.
        /// </summary>
        decimal fIncrementRate;
        public decimal IncrementRate {
            get { return fIncrementRate; }
            set { SetPropertyValue(nameof(IncrementRate), ref fIncrementRate, value); }
        }
        public StoreIncrementDetails(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// A named, described set of per-store increment rates, whose detail rows are reached through
    /// StoreIncrementDetailsCollection.
    /// </summary>
    public class StoreIncrements : XPLiteObject {
        int fStoreIncrementId;
        [Key(true)]
        public int StoreIncrementId {
            get { return fStoreIncrementId; }
            set { SetPropertyValue(nameof(StoreIncrementId), ref fStoreIncrementId, value); }
        }
        string fName;
        [Size(500)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue(nameof(Name), ref fName, value); }
        }
        string fDescription;
        [Size(1000)]
        public string Description {
            get { return fDescription; }
            set { SetPropertyValue(nameof(Description), ref fDescription, value); }
        }
        /// <summary>
        /// This collection is not aggregated, so deleting the set does not delete its detail rows
        /// along with it.
        /// </summary>
        [Association]
        public XPCollection<StoreIncrementDetails> StoreIncrementDetailsCollection { get { return GetCollection<StoreIncrementDetails>(nameof(StoreIncrementDetailsCollection)); } }

        public StoreIncrements(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// Assigns a Layouts entry to a combination of country, store and company. Each of the four
    /// references is its own unnamed association, and nothing here requires any of them, so any may
    /// be null.
    /// </summary>
    public class StoreLayouts : XPLiteObject {
        int fStoreLayoutId;
        [Key(true)]
        public int StoreLayoutId {
            get { return fStoreLayoutId; }
            set { SetPropertyValue(nameof(StoreLayoutId), ref fStoreLayoutId, value); }
        }
        Countries fCountryId;
        [Association]
        public Countries CountryId {
            get { return fCountryId; }
            set { SetPropertyValue(nameof(CountryId), ref fCountryId, value); }
        }
        Stores fStoreId;
        [Association]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        Companies fCompanyId;
        [Association]
        public Companies CompanyId {
            get { return fCompanyId; }
            set { SetPropertyValue(nameof(CompanyId), ref fCompanyId, value); }
        }
        Layouts fLayoutId;
        [Association]
        public Layouts LayoutId {
            get { return fLayoutId; }
            set { SetPropertyValue(nameof(LayoutId), ref fLayoutId, value); }
        }

        public StoreLayouts(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// One row of a store order. It holds a style and season, ordered, approved and work-approved
    /// quantities, VAT-excluded pricing and a row number. Delivery-document, movement and
    /// product-container rows point back to it.
    /// </summary>
    public class StoreOrderDetails : XPLiteObject {
        Guid fStoreOrderDetailId;
        [Key(true)]
        public Guid StoreOrderDetailId {
            get { return fStoreOrderDetailId; }
            set { SetPropertyValue(nameof(StoreOrderDetailId), ref fStoreOrderDetailId, value); }
        }
        StoreOrders fStoreOrderId;
        [Association(@"StoreOrderDetailsReferencesStoreOrders")]
        public StoreOrders StoreOrderId {
            get { return fStoreOrderId; }
            set { SetPropertyValue(nameof(StoreOrderId), ref fStoreOrderId, value); }
        }
        Styles fStyleId;
        [Association(@"StoreOrderDetailsReferencesStyles")]
        public Styles StyleId {
            get { return fStyleId; }
            set { SetPropertyValue(nameof(StyleId), ref fStyleId, value); }
        }
        /// <summary>
        /// The quantities are decimal and unchecked: nothing keeps ApprovedQuantity or
        /// WorkApprovedQuantity at or below OrderedQuantity, and negative values are accepted.
        /// </summary>
        decimal fOrderedQuantity;
        public decimal OrderedQuantity {
            get { return fOrderedQuantity; }
            set { SetPropertyValue(nameof(OrderedQuantity), ref fOrderedQuantity, value); }
        }
        decimal fApprovedQuantity;
        public decimal ApprovedQuantity {
            get { return fApprovedQuantity; }
            set { SetPropertyValue(nameof(ApprovedQuantity), ref fApprovedQuantity, value); }
        }
        /// <summary>
        /// CloseTime and ApproveTime are non-nullable, so a row not yet closed or approved holds
        /// DateTime's default value on a new object.
        /// </summary>
        DateTime fCloseTime;
        public DateTime CloseTime {
            get { return fCloseTime; }
            set { SetPropertyValue(nameof(CloseTime), ref fCloseTime, value); }
        }
        decimal fWorkApprovedQuantity;
        public decimal WorkApprovedQuantity {
            get { return fWorkApprovedQuantity; }
            set { SetPropertyValue(nameof(WorkApprovedQuantity), ref fWorkApprovedQuantity, value); }
        }
        DateTime fApproveTime;
        public DateTime ApproveTime {
            get { return fApproveTime; }
            set { SetPropertyValue(nameof(ApproveTime), ref fApproveTime, value); }
        }
        /// <summary>
        /// NetRowValueVatExcluded is stored, not derived. Changing GrossUnitValueVatExcluded,
        /// DiscountValue or a quantity leaves it untouched, so whoever edits those must set it
        /// again.
        /// </summary>
        decimal fGrossUnitValueVatExcluded;
        public decimal GrossUnitValueVatExcluded {
            get { return fGrossUnitValueVatExcluded; }
            set { SetPropertyValue(nameof(GrossUnitValueVatExcluded), ref fGrossUnitValueVatExcluded, value); }
        }
        decimal fDiscountValue;
        public decimal DiscountValue {
            get { return fDiscountValue; }
            set { SetPropertyValue(nameof(DiscountValue), ref fDiscountValue, value); }
        }
        decimal fNetRowValueVatExcluded;
        public decimal NetRowValueVatExcluded {
            get { return fNetRowValueVatExcluded; }
            set { SetPropertyValue(nameof(NetRowValueVatExcluded), ref fNetRowValueVatExcluded, value); }
        }
        /// <summary>
        /// RowNumber has no index or uniqueness rule, so two rows of one order with the same number
        /// are accepted. Numbering is left to whoever creates the rows.
        /// </summary>
        int fRowNumber;
        public int RowNumber {
            get { return fRowNumber; }
            set { SetPropertyValue(nameof(RowNumber), ref fRowNumber, value); }
        }
        Seasons fSeasonId;
        [Association(@"StoreOrderDetailsReferencesSeasons")]
        public Seasons SeasonId {
            get { return fSeasonId; }
            set { SetPropertyValue(nameof(SeasonId), ref fSeasonId, value); }
        }
        /// <summary>
        /// These back-references are not aggregated, so deleting an order row leaves its
        /// delivery-document, movement and product-container rows in place.
        /// </summary>
        [Association(@"DeliveryDocumentDetailsReferencesStoreOrderDetails")]
        public XPCollection<DeliveryDocumentDetails> DeliveryDocumentDetailsCollection { get { return GetCollection<DeliveryDocumentDetails>(nameof(DeliveryDocumentDetailsCollection)); } }
        [Association(@"MovementsReferencesStoreOrderDetails")]
        public XPCollection<Movements> MovementsCollection { get { return GetCollection<Movements>(nameof(MovementsCollection)); } }
        [Association(@"ProductContainerDetailsReferencesStoreOrderDetails")]
        public XPCollection<ProductContainerDetails> ProductContainerDetailsCollection { get { return GetCollection<ProductContainerDetails>(nameof(ProductContainerDetailsCollection)); } }

        public StoreOrderDetails(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// A flat export row per order, store and style, holding ordered, approved and stock quantities
    /// and the export time. StoreCode, Name and Barcode are columns of this row rather than values
    /// read through the references, so they keep what was written.
    /// </summary>
    public class StoreOrderDetailsExport : XPLiteObject {
        int fRecordId;
        [Key(true)]
        public int RecordId {
            get { return fRecordId; }
            set { SetPropertyValue(nameof(RecordId), ref fRecordId, value); }
        }
        StoreOrders fStoreOrderId;
        [Association(@"StoreOrderDetailsExportReferencesStoreOrders")]
        public StoreOrders StoreOrderId {
            get { return fStoreOrderId; }
            set { SetPropertyValue(nameof(StoreOrderId), ref fStoreOrderId, value); }
        }
        Stores fStoreId;
        [Association(@"StoreOrderDetailsExportReferencesStores")]
        public Stores StoreId {
            get { return fStoreId; }
            set { SetPropertyValue(nameof(StoreId), ref fStoreId, value); }
        }
        string fStoreCode;
        [Size(50)]
        public string StoreCode {
            get { return fStoreCode; }
            set { SetPropertyValue(nameof(StoreCode), ref fStoreCode, value); }
        }
        /// <summary>
        /// Name has no Size attribute, so XPO's default string column length applies, unlike the
        /// explicitly sized StoreCode and Barcode.
        /// </summary>
        string fName;
        public string Name {
            get { return fName; }
            set { SetPropertyValue(nameof(Name), ref fName, value); }
        }
        Styles fStyleId;
        [Association(@"StoreOrderDetailsExportReferencesStyles")]
        public Styles StyleId {
            get { return fStyleId; }
            set { SetPropertyValue(nameof(StyleId), ref fStyleId, value); }
        }
        string fBarcode;
        [Size(50)]
        public string Barcode {
            get { return fBarcode; }
            set { SetPropertyValue(nameof(Barcode), ref fBarcode, value); }
        }
        decimal fOrderedQuantity;
        public decimal OrderedQuantity {
            get { return fOrderedQuantity; }
            set { SetPropertyValue(nameof(OrderedQuantity), ref fOrderedQuantity, value); }
        }
        decimal fApprovedQuantity;
        public decimal ApprovedQuantity {
            get { return fApprovedQuantity; }
            set { SetPropertyValue(nameof(ApprovedQuantity), ref fApprovedQuantity, value); }
        }
        /// <summary>
        /// StockQuantity is a value stored on the export row, independent of any live stock figure.
        /// </summary>
        decimal fStockQuantity;
        public decimal StockQuantity {
            get { return fStockQuantity; }
            set { SetPropertyValue(nameof(StockQuantity), ref fStockQuantity, value); }
        }
        DateTime fExportTime;
        public DateTime ExportTime {
            get { return fExportTime; }
            set { SetPropertyValue(nameof(ExportTime), ref fExportTime, value); }
        }

        public StoreOrderDetailsExport(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
    /// <summary>
    /// Header of a store order. It names three store roles, the creating user, the supplier
    /// company, an order type and several lifecycle timestamps, and it owns its detail rows and
    /// export rows through two collections.
    /// </summary>
    public class StoreOrders : XPLiteObject {
        Guid fStoreOrderId;
        [Key(true)]
        public Guid StoreOrderId {
            get { return fStoreOrderId; }
            set { SetPropertyValue(nameof(StoreOrderId), ref fStoreOrderId, value); }
        }
        string fName;
        [Size(500)]
        public string Name {
            get { return fName; }
            set { SetPropertyValue(nameof(Name), ref fName, value); }
        }
        /// <summary>
        /// The three Stores references carry distinct association names, so XPO treats each as its
        /// own relationship. One store may be the creating, destination and delivery store of the
        /// same order.
        /// </summary>
        Stores fCreateStoreId;
        [Association(@"StoreOrdersReferencesStores_Create")]
        public Stores CreateStoreId {
            get { return fCreateStoreId; }
            set { SetPropertyValue(nameof(CreateStoreId), ref fCreateStoreId, value); }
        }
        Stores fDestinationStoreId;
        [Association(@"StoreOrdersReferencesStores_Destination")]
        public Stores DestinationStoreId {
            get { return fDestinationStoreId; }
            set { SetPropertyValue(nameof(DestinationStoreId), ref fDestinationStoreId, value); }
        }
        Stores fDeliveryStoreId;
        [Association(@"StoreOrdersReferencesStores_Delivery")]
        public Stores DeliveryStoreId {
            get { return fDeliveryStoreId; }
            set { SetPropertyValue(nameof(DeliveryStoreId), ref fDeliveryStoreId, value); }
        }
        DateTime fCreateTime;
        public DateTime CreateTime {
            get { return fCreateTime; }
            set { SetPropertyValue(nameof(CreateTime), ref fCreateTime, value); }
        }
        SecuritySystemUser fCreateUserId;
        [Association(@"StoreOrdersReferencesSecuritySystemUser")]
        public SecuritySystemUser CreateUserId {
            get { return fCreateUserId; }
            set { SetPropertyValue(nameof(CreateUserId), ref fCreateUserId, value); }
        }
        /// <summary>
        /// DeliveryDate, StoreCertifyTime, CloseTime and TransferredTime are non-nullable, so a
        /// step not yet reached holds DateTime's default value on a new order.
        /// </summary>
        DateTime fDeliveryDate;
        public DateTime DeliveryDate {
            get { return fDeliveryDate; }
            set { SetPropertyValue(nameof(DeliveryDate), ref fDeliveryDate, value); }
        }
        PurchaseOrderTypes fPurchaseOrderTypeId;
        [Association(@"StoreOrdersReferencesPurchaseOrderTypes")]
        public PurchaseOrderTypes PurchaseOrderTypeId {
            get { return fPurchaseOrderTypeId; }
            set { SetPropertyValue(nameof(PurchaseOrderTypeId), ref fPurchaseOrderTypeId, value); }
        }
        DateTime fStoreCertifyTime;
        public DateTime StoreCertifyTime {
            get { return fStoreCertifyTime; }
            set { SetPropertyValue(nameof(StoreCertifyTime), ref fStoreCertifyTime, value); }
        }
        string fNotes;
        [Size(500)]
        public string Notes {
            get { return fNotes; }
            set { SetPropertyValue(nameof(Notes), ref fNotes, value); }
        }
        DateTime fCloseTime;
        public DateTime CloseTime {
            get { return fCloseTime; }
            set { SetPropertyValue(nameof(CloseTime), ref fCloseTime, value); }
        }
        Companies fSupplierCompanyId;
        [Association(@"StoreOrdersReferencesCompanies")]
        public Companies SupplierCompanyId {
            get { return fSupplierCompanyId; }
            set { SetPropertyValue(nameof(SupplierCompanyId), ref fSupplierCompanyId, value); }
        }
        /// <summary>
        /// ExternalCode is a free 50-character column with no index here, so duplicates across
        /// orders are not rejected.
        /// </summary>
        string fExternalCode;
        [Size(50)]
        public string ExternalCode {
            get { return fExternalCode; }
            set { SetPropertyValue(nameof(ExternalCode), ref fExternalCode, value); }
        }
        DateTime fTransferredTime;
        public DateTime TransferredTime {
            get { return fTransferredTime; }
            set { SetPropertyValue(nameof(TransferredTime), ref fTransferredTime, value); }
        }
        /// <summary>
        /// GetCollection receives the property's own name through nameof, and XPO resolves the
        /// association from it, so renaming the property keeps the two in step. Neither collection
        /// is aggregated, so deleting an order does not delete its detail or export rows along with
        /// it.
        /// </summary>
        [Association(@"StoreOrderDetailsReferencesStoreOrders")]
        public XPCollection<StoreOrderDetails> StoreOrderDetailsCollection { get { return GetCollection<StoreOrderDetails>(nameof(StoreOrderDetailsCollection)); } }
        [Association(@"StoreOrderDetailsExportReferencesStoreOrders")]
        public XPCollection<StoreOrderDetailsExport> StoreOrderDetailsExports { get { return GetCollection<StoreOrderDetailsExport>(nameof(StoreOrderDetailsExports)); } }

        public StoreOrders(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
