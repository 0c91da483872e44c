/*
 * Stores a product type as an XPO row with a code and a name. Products and buyer plan products
 * refer to it, and the two collections return those referencing rows through named associations.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Product type.
/// </summary>
public class ProductTypes : XPLiteObject {
    public ProductTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductTypeId;
    [Key(true)]
    public int ProductTypeId {
        get { return fProductTypeId; }
        set { SetPropertyValue<int>(nameof(ProductTypeId), ref fProductTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// The name column holds up to 500 characters, and the code holds up to 50.
    /// </summary>
    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    [Association("BuyerPlanProductsReferencesProductTypes")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// The list is built from the type references on Products, so it changes when a product's type
    /// is reassigned.
    /// </summary>
    [Association("ProductsReferencesProductTypes")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
