/*
 * Maps a customs code row with an integer key generated on first save and exposes two one-to-many
 * lists: buyer plan products and products that point at this code.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Customs code of products.
/// </summary>
public class CustomsCodes : XPLiteObject {
    public CustomsCodes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCustomsCodeId;
    [Key(true)]
    public int CustomsCodeId {
        get { return fCustomsCodeId; }
        set { SetPropertyValue<int>(nameof(CustomsCodeId), ref fCustomsCodeId, value); }
    }

    /// <summary>
    /// The association name must equal the one on the BuyerPlanProducts side, or XPO cannot pair
    /// the two ends; the collection is loaded from the database on first access.
    /// </summary>
    [Association("BuyerPlanProductsReferencesCustomsCodes")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesCustomsCodes")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
