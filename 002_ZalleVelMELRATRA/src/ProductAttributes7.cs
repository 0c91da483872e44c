/*
 * Stores one value of product attribute 7 as an XPO row with a generated integer key and a short
 * code. Products and buyer plan products point at it, and each of its two collections is read back
 * from those rows through a named association, so the lists are not stored in this row.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Values of the product attribute 7.
/// </summary>
public class ProductAttributes7 : XPLiteObject {
    public ProductAttributes7(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductAttribute7Id;
    /// <summary>
    /// Key(true) has the key generated on save, so a new object keeps the default 0 until it is
    /// committed.
    /// </summary>
    [Key(true)]
    public int ProductAttribute7Id {
        get { return fProductAttribute7Id; }
        set { SetPropertyValue<int>(nameof(ProductAttribute7Id), ref fProductAttribute7Id, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// The name must be the same as on the matching reference property in BuyerPlanProducts, or XPO
    /// cannot pair the two ends.
    /// </summary>
    [Association("BuyerPlanProductsReferencesProductAttributes7")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesProductAttributes7")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
