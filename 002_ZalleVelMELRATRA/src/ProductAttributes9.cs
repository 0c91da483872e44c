/*
 * Holds one value of product attribute 9 as an XPO row, with a generated integer key and a code.
 * Its collections are the back ends of references held by products and buyer plan products, so
 * adding or removing a row there changes what they return.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 9.
/// </summary>
public class ProductAttributes9 : XPLiteObject {
    public ProductAttributes9(Session session) : base(session) { }

    /// <summary>
    /// XPO calls AfterConstruction only for newly created objects, not for rows loaded from the
    /// database, so initial defaults belong here.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute9Id;
    [Key(true)]
    public int ProductAttribute9Id {
        get { return fProductAttribute9Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute9Id), ref fProductAttribute9Id, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// This is paired by name with the attribute 9 reference in BuyerPlanProducts.
    /// </summary>
    [Association("BuyerPlanProductsReferencesProductAttributes9")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesProductAttributes9")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
