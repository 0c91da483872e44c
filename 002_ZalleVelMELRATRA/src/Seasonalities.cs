/*
 * Persists a seasonality that stores only its key and exposes the buyer plan products and products
 * that refer to it. Each collection follows the reference on the other type that has the same
 * association name and loads lazily on first read.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Seasonality of products.
/// </summary>
public class Seasonalities : XPLiteObject {
    public Seasonalities(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fSeasonalityId;
    [Key(true)]
    public int SeasonalityId {
        get { return fSeasonalityId; }
        set { SetPropertyValue<int>(nameof(SeasonalityId), ref fSeasonalityId, value); }
    }

    [Association("BuyerPlanProductsReferencesSeasonalities")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesSeasonalities")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
