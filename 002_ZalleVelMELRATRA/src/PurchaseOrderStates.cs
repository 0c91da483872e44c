/*
 * Stores a purchase order state as an XPO row with a generated key and a code. Buyer plans refer
 * to it through a named association. Purchase orders hold a one-way reference with no collection
 * here.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// State of a purchase order.
/// </summary>
public class PurchaseOrderStates : XPLiteObject {
    public PurchaseOrderStates(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPurchaseOrderStateId;
    [Key(true)]
    public int PurchaseOrderStateId {
        get { return fPurchaseOrderStateId; }
        set { SetPropertyValue<int>(nameof(PurchaseOrderStateId), ref fPurchaseOrderStateId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// The list is filled only from BuyerPlans rows. Purchase orders in this state are not
    /// included, because their reference to the state has no association.
    /// </summary>
    [Association("BuyerPlansReferencesPurchaseOrderStates")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }
}
