/*
 * Persists one business-to-business price list row through an XPO session; so far it maps only its
 * integer key.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Row of a business-to-business price list.
/// </summary>
public class B2BPriceListDetails : XPLiteObject {
    public B2BPriceListDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fB2BPriceListDetailId;
    /// <summary>
    /// True lets XPO generate the key value when the row is first saved.
    /// </summary>
    [Key(true)]
    public int B2BPriceListDetailId {
        get { return fB2BPriceListDetailId; }
        set { SetPropertyValue<int>(nameof(B2BPriceListDetailId), ref fB2BPriceListDetailId, value); }
    }
}
