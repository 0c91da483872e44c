/*
 * Persistent value list for product attribute 3, with a generated key, a code, a name and an
 * enabled flag. Two associations list the products and buyer plan products that use each value.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 3.
/// </summary>
public class ProductAttributes3 : XPLiteObject {
    public ProductAttributes3(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute3Id;
    [Key(true)]
    public int ProductAttribute3Id {
        get { return fProductAttribute3Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute3Id), ref fProductAttribute3Id, value); }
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
    /// A new object starts with false here, since AfterConstruction sets no default; it is stored
    /// only, with no checks in this class.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes3")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// The association name is shared with the Products reference, which is how XPO pairs the two
    /// ends; the contents load lazily.
    /// </summary>
    [Association("ProductsReferencesProductAttributes3")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
