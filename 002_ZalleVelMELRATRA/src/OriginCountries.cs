/*
 * Persistent lookup of origin countries. Each row has a generated key, a code and a name. XPO
 * associations link it to the products and buyer plan products that reference it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Country of origin of products.
/// </summary>
public class OriginCountries : XPLiteObject {
    public OriginCountries(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fOriginCountryId;
    /// <summary>
    /// Key(true) lets the key be generated on save, so a new object holds 0 until it is committed.
    /// </summary>
    [Key(true)]
    public int OriginCountryId {
        get { return fOriginCountryId; }
        set { SetPropertyValue<int>(nameof(OriginCountryId), ref fOriginCountryId, value); }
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
    /// XPO pairs this collection with the reference on BuyerPlanProducts through the shared
    /// association name, so renaming either side breaks the link.
    /// </summary>
    [Association("BuyerPlanProductsReferencesOriginCountries")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesOriginCountries")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
