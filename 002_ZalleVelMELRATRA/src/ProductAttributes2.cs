/*
 * Persistent value list for product attribute 2. Each row keeps a generated key, a 50-character
 * code, a 500-character name and an enabled flag, and exposes associated products and buyer plan
 * products.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 2.
/// </summary>
public class ProductAttributes2 : XPLiteObject {
    public ProductAttributes2(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute2Id;
    [Key(true)]
    public int ProductAttribute2Id {
        get { return fProductAttribute2Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute2Id), ref fProductAttribute2Id, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// Defaults to false when a new object is constructed; the value is stored as given and is not
    /// checked here.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes2")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// XPO joins this collection to the Products reference of the same association name and loads
    /// it on first read.
    /// </summary>
    [Association("ProductsReferencesProductAttributes2")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
