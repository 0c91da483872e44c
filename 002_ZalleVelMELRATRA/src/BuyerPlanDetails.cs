/*
 * Maps one quantity cell of a buyer plan: the meeting of a buyer plan store and a buyer plan
 * style, each held through a named association so both parents can list their details.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Planned quantity of a buyer plan style for a buyer plan store.
/// </summary>
public class BuyerPlanDetails : XPLiteObject {
    public BuyerPlanDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fBuyerPlanDetailId;
    [Key(true)]
    public int BuyerPlanDetailId {
        get { return fBuyerPlanDetailId; }
        set { SetPropertyValue<int>(nameof(BuyerPlanDetailId), ref fBuyerPlanDetailId, value); }
    }

    /// <summary>
    /// Spelled BuyerPlansStoreId, not BuyerPlanStoreId; this is the persisted member name, so
    /// criteria and mappings must use this spelling.
    /// </summary>
    BuyerPlanStores fBuyerPlansStoreId;
    [Association("BuyerPlanDetailsReferencesBuyerPlanStores")]
    public BuyerPlanStores BuyerPlansStoreId {
        get { return fBuyerPlansStoreId; }
        set { SetPropertyValue<BuyerPlanStores>(nameof(BuyerPlansStoreId), ref fBuyerPlansStoreId, value); }
    }

    BuyerPlanStyles fBuyerPlanStyleId;
    [Association("BuyerPlanDetailsReferencesBuyerPlanStyles")]
    public BuyerPlanStyles BuyerPlanStyleId {
        get { return fBuyerPlanStyleId; }
        set { SetPropertyValue<BuyerPlanStyles>(nameof(BuyerPlanStyleId), ref fBuyerPlanStyleId, value); }
    }

    /// <summary>
    /// An int with no range check here; a new row starts at zero.
    /// </summary>
    int fQuantity;
    public int Quantity {
        get { return fQuantity; }
        set { SetPropertyValue<int>(nameof(Quantity), ref fQuantity, value); }
    }
}
