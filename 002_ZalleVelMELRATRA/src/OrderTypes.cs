/*
 * Maps an order type with an integer key generated on first save, a code sized for 50 characters
 * and a list of buyer plans that point at this type.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Type of an order.
/// </summary>
public class OrderTypes : XPLiteObject {
    public OrderTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fOrderTypeId;
    [Key(true)]
    public int OrderTypeId {
        get { return fOrderTypeId; }
        set { SetPropertyValue<int>(nameof(OrderTypeId), ref fOrderTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// Orders reference OrderTypes without an association, so no list of orders appears here.
    /// </summary>
    [Association("BuyerPlansReferencesOrderTypes")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }
}
