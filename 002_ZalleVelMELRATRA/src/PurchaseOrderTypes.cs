/*
 * Stores an order type as an XPO row with a generated key and a code. Both buyer plans and store
 * orders refer to it through named associations, so one type row is shared by the two kinds of
 * order.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Type of a purchase or store order.
/// </summary>
public class PurchaseOrderTypes : XPLiteObject {
    public PurchaseOrderTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPurchaseOrderTypeId;
    [Key(true)]
    public int PurchaseOrderTypeId {
        get { return fPurchaseOrderTypeId; }
        set { SetPropertyValue<int>(nameof(PurchaseOrderTypeId), ref fPurchaseOrderTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// These two collections are separate associations, so a type reports buyer plans and store
    /// orders apart.
    /// </summary>
    [Association("BuyerPlansReferencesPurchaseOrderTypes")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    /// <summary>
    /// The list is filled from StoreOrders rows whose type reference points here.
    /// </summary>
    [Association("StoreOrdersReferencesPurchaseOrderTypes")]
    public XPCollection<StoreOrders> StoreOrdersCollection {
        get { return GetCollection<StoreOrders>(nameof(StoreOrdersCollection)); }
    }
}
