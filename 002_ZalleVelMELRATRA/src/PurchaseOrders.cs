/*
 * Stores a purchase order header as an XPO row keyed by a generated Guid. The row holds a separate
 * integer number, a name, and the buyer plan it came from. It references supplier, store, season,
 * type, state, payment type and currency, and it carries payment and delivery dates. Its product
 * rows and goods entrance details are collections filled from rows that reference this order.
 * Apart from the buyer plan link, its references are one-way, so those classes have no collection
 * of orders.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Purchase order to a supplier, generated from a buyer plan.
/// </summary>
public class PurchaseOrders : XPLiteObject {
    public PurchaseOrders(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fPurchaseOrderGuid;
    /// <summary>
    /// The Guid is the identity that product rows and goods entrance details point at.
    /// </summary>
    [Key(true)]
    public Guid PurchaseOrderGuid {
        get { return fPurchaseOrderGuid; }
        set { SetPropertyValue<Guid>(nameof(PurchaseOrderGuid), ref fPurchaseOrderGuid, value); }
    }

    /// <summary>
    /// PurchaseOrderId is not the key, and nothing in this class assigns it or keeps it unique, so
    /// callers supply the number.
    /// </summary>
    int fPurchaseOrderId;
    public int PurchaseOrderId {
        get { return fPurchaseOrderId; }
        set { SetPropertyValue<int>(nameof(PurchaseOrderId), ref fPurchaseOrderId, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    BuyerPlans fBuyerPlanId;
    /// <summary>
    /// This is the only reference in this class with an association, so only BuyerPlans gets a
    /// collection of its purchase orders.
    /// </summary>
    [Association("PurchaseOrdersReferencesBuyerPlans")]
    public BuyerPlans BuyerPlanId {
        get { return fBuyerPlanId; }
        set { SetPropertyValue<BuyerPlans>(nameof(BuyerPlanId), ref fBuyerPlanId, value); }
    }

    /// <summary>
    /// The supplier is held as a Companies reference, so any company row can be assigned.
    /// </summary>
    Companies fSupplierId;
    public Companies SupplierId {
        get { return fSupplierId; }
        set { SetPropertyValue<Companies>(nameof(SupplierId), ref fSupplierId, value); }
    }

    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    Seasons fSeasonId;
    public Seasons SeasonId {
        get { return fSeasonId; }
        set { SetPropertyValue<Seasons>(nameof(SeasonId), ref fSeasonId, value); }
    }

    PurchaseOrderTypes fPurchaseOrderTypeId;
    public PurchaseOrderTypes PurchaseOrderTypeId {
        get { return fPurchaseOrderTypeId; }
        set { SetPropertyValue<PurchaseOrderTypes>(nameof(PurchaseOrderTypeId), ref fPurchaseOrderTypeId, value); }
    }

    /// <summary>
    /// The state is held as a one-way reference, so PurchaseOrderStates lists no orders, even
    /// though it does list buyer plans.
    /// </summary>
    PurchaseOrderStates fPurchaseOrderStateId;
    public PurchaseOrderStates PurchaseOrderStateId {
        get { return fPurchaseOrderStateId; }
        set { SetPropertyValue<PurchaseOrderStates>(nameof(PurchaseOrderStateId), ref fPurchaseOrderStateId, value); }
    }

    PaymentTypes fPaymentTypeId;
    public PaymentTypes PaymentTypeId {
        get { return fPaymentTypeId; }
        set { SetPropertyValue<PaymentTypes>(nameof(PaymentTypeId), ref fPaymentTypeId, value); }
    }

    /// <summary>
    /// PaymentDate is non-nullable, so an unset date is DateTime.MinValue, unlike the delivery
    /// dates, which can be null.
    /// </summary>
    DateTime fPaymentDate;
    public DateTime PaymentDate {
        get { return fPaymentDate; }
        set { SetPropertyValue<DateTime>(nameof(PaymentDate), ref fPaymentDate, value); }
    }

    Currencies fCurrencyId;
    public Currencies CurrencyId {
        get { return fCurrencyId; }
        set { SetPropertyValue<Currencies>(nameof(CurrencyId), ref fCurrencyId, value); }
    }

    /// <summary>
    /// Both delivery dates are nullable, so a missing date is stored as null. Nothing here checks
    /// that the start comes before the end.
    /// </summary>
    DateTime? fDeliveryStartDate;
    public DateTime? DeliveryStartDate {
        get { return fDeliveryStartDate; }
        set { SetPropertyValue<DateTime?>(nameof(DeliveryStartDate), ref fDeliveryStartDate, value); }
    }

    DateTime? fDeliveryEndDate;
    public DateTime? DeliveryEndDate {
        get { return fDeliveryEndDate; }
        set { SetPropertyValue<DateTime?>(nameof(DeliveryEndDate), ref fDeliveryEndDate, value); }
    }

    /// <summary>
    /// The creating user is kept as a bare Guid, not as a reference, so no user row is linked.
    /// </summary>
    Guid fCreateUserId;
    public Guid CreateUserId {
        get { return fCreateUserId; }
        set { SetPropertyValue<Guid>(nameof(CreateUserId), ref fCreateUserId, value); }
    }

    /// <summary>
    /// CreateTime and ModifyTime are never set in this class, so callers must fill them.
    /// </summary>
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
    /// The order's product rows point here through this association name, and removing one from the
    /// collection clears its order reference.
    /// </summary>
    [Association("PurchaseOrderProductsReferencesPurchaseOrders")]
    public XPCollection<PurchaseOrderProducts> PurchaseOrderProductsCollection {
        get { return GetCollection<PurchaseOrderProducts>(nameof(PurchaseOrderProductsCollection)); }
    }

    /// <summary>
    /// The list is filled from EntranceGoodsOrderDetails rows that reference this order, and it is
    /// loaded on first access.
    /// </summary>
    [Association("EntranceGoodsOrderDetailsReferencesPurchaseOrders")]
    public XPCollection<EntranceGoodsOrderDetails> EntranceGoodsOrderDetailsCollection {
        get { return GetCollection<EntranceGoodsOrderDetails>(nameof(EntranceGoodsOrderDetailsCollection)); }
    }
}
