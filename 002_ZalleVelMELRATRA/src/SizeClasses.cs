/*
 * Persists a size class with a short code and a longer name, and exposes the buyer-plan products
 * and products that point at it through two named associations.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Size class (size range) of products.
/// </summary>
public class SizeClasses : XPLiteObject {
    public SizeClasses(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fSizeClassId;
    [Key(true)]
    public int SizeClassId {
        get { return fSizeClassId; }
        set { SetPropertyValue<int>(nameof(SizeClassId), ref fSizeClassId, value); }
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
    /// Each collection loads on first read and lists the rows whose reference with the same
    /// association name points here; Sizes refers to this class without an association, so there is
    /// no Sizes collection.
    /// </summary>
    [Association("BuyerPlanProductsReferencesSizeClasses")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesSizeClasses")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
