/*
 * Persists one purchase plan detail row: an identity key and a reference to the product it belongs
 * to.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Purchase plan row of a product.
/// </summary>
public class PurchasePlanDetails : XPLiteObject {
    public PurchasePlanDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPurchasePlanDetailId;
    /// <summary>
    /// The key is generated by the database on insert, so new objects keep 0 here until saved and
    /// callers should not assign it.
    /// </summary>
    [Key(true)]
    public int PurchasePlanDetailId {
        get { return fPurchasePlanDetailId; }
        set { SetPropertyValue<int>(nameof(PurchasePlanDetailId), ref fPurchasePlanDetailId, value); }
    }

    Products fProductId;
    /// <summary>
    /// The product end pairs with a collection on Products that carries this same association name,
    /// which is how XPO keeps both ends in step.
    /// </summary>
    [Association("PurchasePlanDetailsReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }
}
