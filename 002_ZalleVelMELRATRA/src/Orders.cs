/*
 * Maps a customer order header: who and which store created it, where it is delivered, how it is
 * paid and shipped, its times, states and totals, and per-order flags for the point of sale. Rows,
 * actions and purchase order products point back at it through associations, so each list holds
 * the children whose reference names this order. All setters only store values through
 * SetPropertyValue, so totals are not derived from the rows and must be kept in step by callers.
 * The Guid key is filled in by XPO on save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Customer order, such as a web or click-and-collect order, with its rows and actions.
/// </summary>
public class Orders : XPLiteObject {
    public Orders(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fOrderId;
    [Key(true)]
    public Guid OrderId {
        get { return fOrderId; }
        set { SetPropertyValue<Guid>(nameof(OrderId), ref fOrderId, value); }
    }

    /// <summary>
    /// Sized for 50 characters; this class does not check it for uniqueness.
    /// </summary>
    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    /// <summary>
    /// Sized for 500 characters.
    /// </summary>
    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// Plain integer; this class does not generate it or check it for uniqueness.
    /// </summary>
    int fOrderNumber;
    public int OrderNumber {
        get { return fOrderNumber; }
        set { SetPropertyValue<int>(nameof(OrderNumber), ref fOrderNumber, value); }
    }

    /// <summary>
    /// No Size attribute, so XPO's default column size of 100 characters applies, as it does for
    /// Notes.
    /// </summary>
    string fBarcode;
    public string Barcode {
        get { return fBarcode; }
        set { SetPropertyValue<string>(nameof(Barcode), ref fBarcode, value); }
    }

    /// <summary>
    /// The three store references have no association, so Stores gets no list of orders; they may
    /// point at the same store or be null.
    /// </summary>
    Stores fCreateStoreId;
    public Stores CreateStoreId {
        get { return fCreateStoreId; }
        set { SetPropertyValue<Stores>(nameof(CreateStoreId), ref fCreateStoreId, value); }
    }

    /// <summary>
    /// The association lets Contacts list the orders it created.
    /// </summary>
    Contacts fCreateContactId;
    [Association("OrdersReferencesContacts")]
    public Contacts CreateContactId {
        get { return fCreateContactId; }
        set { SetPropertyValue<Contacts>(nameof(CreateContactId), ref fCreateContactId, value); }
    }

    Stores fDeliveryStoreId;
    public Stores DeliveryStoreId {
        get { return fDeliveryStoreId; }
        set { SetPropertyValue<Stores>(nameof(DeliveryStoreId), ref fDeliveryStoreId, value); }
    }

    Stores fDestinationStoreId;
    public Stores DestinationStoreId {
        get { return fDestinationStoreId; }
        set { SetPropertyValue<Stores>(nameof(DestinationStoreId), ref fDestinationStoreId, value); }
    }

    /// <summary>
    /// Both the alternative address and the carrier list their orders through these association
    /// names; either may be null.
    /// </summary>
    AlternativeAddresses fAlternativeAddressId;
    [Association("OrdersReferencesAlternativeAddresses")]
    public AlternativeAddresses AlternativeAddressId {
        get { return fAlternativeAddressId; }
        set { SetPropertyValue<AlternativeAddresses>(nameof(AlternativeAddressId), ref fAlternativeAddressId, value); }
    }

    Carriers fCarrierId;
    [Association("OrdersReferencesCarriers")]
    public Carriers CarrierId {
        get { return fCarrierId; }
        set { SetPropertyValue<Carriers>(nameof(CarrierId), ref fCarrierId, value); }
    }

    OrderTypes fOrderTypeId;
    public OrderTypes OrderTypeId {
        get { return fOrderTypeId; }
        set { SetPropertyValue<OrderTypes>(nameof(OrderTypeId), ref fOrderTypeId, value); }
    }

    PaymentTypes fPaymentTypeId;
    public PaymentTypes PaymentTypeId {
        get { return fPaymentTypeId; }
        set { SetPropertyValue<PaymentTypes>(nameof(PaymentTypeId), ref fPaymentTypeId, value); }
    }

    Currencies fCurrencyId;
    public Currencies CurrencyId {
        get { return fCurrencyId; }
        set { SetPropertyValue<Currencies>(nameof(CurrencyId), ref fCurrencyId, value); }
    }

    /// <summary>
    /// One-way reference to the security user who created the order.
    /// </summary>
    SecuritySystemUser fCreateUserId;
    public SecuritySystemUser CreateUserId {
        get { return fCreateUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(CreateUserId), ref fCreateUserId, value); }
    }

    DateTime fCreateTime;
    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    DateTime fModifyTime;
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }

    /// <summary>
    /// Only ConfirmationTime is nullable; ReceivedTime and CertifyTime default to
    /// DateTime.MinValue, so an unset value there cannot be told apart by NULL.
    /// </summary>
    DateTime? fConfirmationTime;
    public DateTime? ConfirmationTime {
        get { return fConfirmationTime; }
        set { SetPropertyValue<DateTime?>(nameof(ConfirmationTime), ref fConfirmationTime, value); }
    }

    DateTime fReceivedTime;
    public DateTime ReceivedTime {
        get { return fReceivedTime; }
        set { SetPropertyValue<DateTime>(nameof(ReceivedTime), ref fReceivedTime, value); }
    }

    DateTime fCertifyTime;
    public DateTime CertifyTime {
        get { return fCertifyTime; }
        set { SetPropertyValue<DateTime>(nameof(CertifyTime), ref fCertifyTime, value); }
    }

    OrderSaleState fSaleState;
    public OrderSaleState SaleState {
        get { return fSaleState; }
        set { SetPropertyValue<OrderSaleState>(nameof(SaleState), ref fSaleState, value); }
    }

    /// <summary>
    /// Stored as a plain integer, unlike SaleState, which uses the OrderSaleState enum.
    /// </summary>
    int fReceivedState;
    public int ReceivedState {
        get { return fReceivedState; }
        set { SetPropertyValue<int>(nameof(ReceivedState), ref fReceivedState, value); }
    }

    /// <summary>
    /// Nullable totals, so NULL is distinct from zero; nothing here checks that NetValueVatIncluded
    /// equals GrossValueVatIncluded minus DiscountValue.
    /// </summary>
    decimal? fGrossValueVatIncluded;
    public decimal? GrossValueVatIncluded {
        get { return fGrossValueVatIncluded; }
        set { SetPropertyValue<decimal?>(nameof(GrossValueVatIncluded), ref fGrossValueVatIncluded, value); }
    }

    decimal? fDiscountValue;
    public decimal? DiscountValue {
        get { return fDiscountValue; }
        set { SetPropertyValue<decimal?>(nameof(DiscountValue), ref fDiscountValue, value); }
    }

    decimal? fNetValueVatIncluded;
    public decimal? NetValueVatIncluded {
        get { return fNetValueVatIncluded; }
        set { SetPropertyValue<decimal?>(nameof(NetValueVatIncluded), ref fNetValueVatIncluded, value); }
    }

    /// <summary>
    /// Non-nullable, so it defaults to 0 when no advance has been recorded.
    /// </summary>
    decimal fAdvancePayedValue;
    public decimal AdvancePayedValue {
        get { return fAdvancePayedValue; }
        set { SetPropertyValue<decimal>(nameof(AdvancePayedValue), ref fAdvancePayedValue, value); }
    }

    /// <summary>
    /// The four point-of-sale flags are nullable booleans, so each holds true, false or NULL as
    /// stored.
    /// </summary>
    bool? fPosAllowAddProducts;
    public bool? PosAllowAddProducts {
        get { return fPosAllowAddProducts; }
        set { SetPropertyValue<bool?>(nameof(PosAllowAddProducts), ref fPosAllowAddProducts, value); }
    }

    bool? fPosAllowModifyContact;
    public bool? PosAllowModifyContact {
        get { return fPosAllowModifyContact; }
        set { SetPropertyValue<bool?>(nameof(PosAllowModifyContact), ref fPosAllowModifyContact, value); }
    }

    bool? fPosAllowApplyPromotions;
    public bool? PosAllowApplyPromotions {
        get { return fPosAllowApplyPromotions; }
        set { SetPropertyValue<bool?>(nameof(PosAllowApplyPromotions), ref fPosAllowApplyPromotions, value); }
    }

    bool? fPosAllowChangePrices;
    public bool? PosAllowChangePrices {
        get { return fPosAllowChangePrices; }
        set { SetPropertyValue<bool?>(nameof(PosAllowChangePrices), ref fPosAllowChangePrices, value); }
    }

    string fNotes;
    public string Notes {
        get { return fNotes; }
        set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
    }

    /// <summary>
    /// Sized for 50 characters.
    /// </summary>
    string fTrackingNumber;
    [Size(50)]
    public string TrackingNumber {
        get { return fTrackingNumber; }
        set { SetPropertyValue<string>(nameof(TrackingNumber), ref fTrackingNumber, value); }
    }

    /// <summary>
    /// Defaults to false on a new order; nothing in this class sets it.
    /// </summary>
    bool fExported;
    public bool Exported {
        get { return fExported; }
        set { SetPropertyValue<bool>(nameof(Exported), ref fExported, value); }
    }

    /// <summary>
    /// Stored as given; this class does not advance it when actions are added.
    /// </summary>
    int fLastActionIndex;
    public int LastActionIndex {
        get { return fLastActionIndex; }
        set { SetPropertyValue<int>(nameof(LastActionIndex), ref fLastActionIndex, value); }
    }

    /// <summary>
    /// Loaded on first access from OrderDetails rows whose OrderId uses this association name.
    /// </summary>
    [Association("OrderDetailsReferencesOrders")]
    public XPCollection<OrderDetails> OrderDetailsCollection {
        get { return GetCollection<OrderDetails>(nameof(OrderDetailsCollection)); }
    }

    [Association("OrderActionsReferencesOrders")]
    public XPCollection<OrderActions> OrderActionsCollection {
        get { return GetCollection<OrderActions>(nameof(OrderActionsCollection)); }
    }

    /// <summary>
    /// Lists purchase order products whose reference to Orders uses this association name.
    /// </summary>
    [Association("PurchaseOrderProductsReferencesOrders")]
    public XPCollection<PurchaseOrderProducts> PurchaseOrderProductsCollection {
        get { return GetCollection<PurchaseOrderProducts>(nameof(PurchaseOrderProductsCollection)); }
    }
}
