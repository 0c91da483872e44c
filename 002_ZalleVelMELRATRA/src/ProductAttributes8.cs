/*
 * Holds one value of product attribute 8: a generated integer key and a code of at most 50
 * characters. Products and buyer plan products refer to it, and XPO fills the two collections from
 * those referencing rows through the named associations.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 8.
/// </summary>
public class ProductAttributes8 : XPLiteObject {
    public ProductAttributes8(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute8Id;
    [Key(true)]
    public int ProductAttribute8Id {
        get { return fProductAttribute8Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute8Id), ref fProductAttribute8Id, value); }
    }

    /// <summary>
    /// Size(50) sets the column length, so the database decides what happens to a longer code.
    /// </summary>
    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    [Association("BuyerPlanProductsReferencesProductAttributes8")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// The collection is loaded on first access and lists every product whose attribute 8 reference
    /// points here.
    /// </summary>
    [Association("ProductsReferencesProductAttributes8")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
