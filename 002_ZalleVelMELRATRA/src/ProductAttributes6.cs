/*
 * Persistent value list for product attribute 6. Each row has a generated key, a code, a name and
 * an enabled flag, with association collections of the products and buyer plan products using it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 6.
/// </summary>
public class ProductAttributes6 : XPLiteObject {
    public ProductAttributes6(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute6Id;
    [Key(true)]
    public int ProductAttribute6Id {
        get { return fProductAttribute6Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute6Id), ref fProductAttribute6Id, value); }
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
    /// Starts false on a new object because AfterConstruction assigns nothing; the flag is only
    /// stored here.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes6")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// XPO matches this collection to the Products reference by the shared association name and
    /// fills it lazily on first access.
    /// </summary>
    [Association("ProductsReferencesProductAttributes6")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
