/*
 * Persistent value list for product attribute 1, holding a generated key, a code, a name and an
 * enabled flag. Association collections hold the products and buyer plan products that reference
 * each value.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 1.
/// </summary>
public class ProductAttributes1 : XPLiteObject {
    public ProductAttributes1(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute1Id;
    [Key(true)]
    public int ProductAttribute1Id {
        get { return fProductAttribute1Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute1Id), ref fProductAttribute1Id, value); }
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
    /// False on a new object until set. Nothing in this class reads it, so it does not limit which
    /// products may reference the value.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes1")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// Filled lazily from the Products rows whose reference carries this association name; renaming
    /// either side breaks the pairing.
    /// </summary>
    [Association("ProductsReferencesProductAttributes1")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
