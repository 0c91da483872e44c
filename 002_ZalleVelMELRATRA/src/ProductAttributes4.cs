/*
 * Persistent value list for product attribute 4. Each row holds a generated key, a code, a name
 * and an enabled flag, along with collections of the products and buyer plan products referring to
 * it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 4.
/// </summary>
public class ProductAttributes4 : XPLiteObject {
    public ProductAttributes4(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute4Id;
    [Key(true)]
    public int ProductAttribute4Id {
        get { return fProductAttribute4Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute4Id), ref fProductAttribute4Id, value); }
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
    /// Plain bool that is false until assigned; this class stores the flag without acting on it.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes4")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// Linked to the Products reference through the matching association name. XPO loads it when it
    /// is first read.
    /// </summary>
    [Association("ProductsReferencesProductAttributes4")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
