/*
 * Persistent value list for product attribute 5, carrying a generated key, a code, a name and an
 * enabled flag. Association collections hold the products and buyer plan products that point to
 * each value.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 5.
/// </summary>
public class ProductAttributes5 : XPLiteObject {
    public ProductAttributes5(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute5Id;
    [Key(true)]
    public int ProductAttribute5Id {
        get { return fProductAttribute5Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute5Id), ref fProductAttribute5Id, value); }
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
    /// False for a newly constructed object; nothing in this class reads the flag or restricts its
    /// use.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes5")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// Pairs with the Products reference by association name; changing the name on only one side
    /// breaks the relation.
    /// </summary>
    [Association("ProductsReferencesProductAttributes5")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
