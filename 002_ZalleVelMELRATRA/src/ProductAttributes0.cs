/*
 * Persistent value list for product attribute 0. Each row has a generated key, a code, a name and
 * an enabled flag. Association collections hold the products and buyer plan products that use the
 * value.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 0.
/// </summary>
public class ProductAttributes0 : XPLiteObject {
    public ProductAttributes0(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute0Id;
    [Key(true)]
    public int ProductAttribute0Id {
        get { return fProductAttribute0Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute0Id), ref fProductAttribute0Id, value); }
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
    /// A plain bool, false on a new object, so a value counts as disabled until IsEnabled is set;
    /// this class only stores it.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes0")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// The association name must match the one on the Products reference for XPO to pair both ends
    /// of the relation.
    /// </summary>
    [Association("ProductsReferencesProductAttributes0")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
