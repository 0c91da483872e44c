using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Theme of products.
/// </summary>
public class Themes : XPLiteObject {
    public Themes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fThemeId;
    /// <summary>
    /// Key(true) lets the key be generated on insert, so new objects leave ThemeId unset.
    /// </summary>
    [Key(true)]
    public int ThemeId {
        get { return fThemeId; }
        set { SetPropertyValue<int>(nameof(ThemeId), ref fThemeId, value); }
    }

    [Association("BuyerPlanProductsReferencesThemes")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesThemes")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
