/*
 * Stores a subfamily of a product family as an XPO row with a code, a name and an enabled flag. It
 * hangs under its family through a named association that is also listed by the family. Buyer plan
 * products, features and products point at it, and XPO fills the three collections from those
 * rows.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Subfamily of a product family.
/// </summary>
public class ProductSubfamilies : XPLiteObject {
    public ProductSubfamilies(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductSubfamilyId;
    [Key(true)]
    public int ProductSubfamilyId {
        get { return fProductSubfamilyId; }
        set { SetPropertyValue<int>(nameof(ProductSubfamilyId), ref fProductSubfamilyId, value); }
    }

    ProductFamilies fProductFamilyId;
    /// <summary>
    /// Setting this reference moves the subfamily into the new family's subfamily collection and
    /// removes it from the old one's, when those collections are loaded.
    /// </summary>
    [Association("ProductSubfamiliesReferencesProductFamilies")]
    public ProductFamilies ProductFamilyId {
        get { return fProductFamilyId; }
        set { SetPropertyValue<ProductFamilies>(nameof(ProductFamilyId), ref fProductFamilyId, value); }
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
    /// Defaults to false on a new subfamily because AfterConstruction sets nothing.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    [Association("BuyerPlanProductsReferencesProductSubfamilies")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// This name differs from the unnamed association used by ProductFamilies for its features, so
    /// the two lists are kept by separate references on Features.
    /// </summary>
    [Association("FeaturesReferencesProductSubfamilies")]
    public XPCollection<Features> FeaturesCollection {
        get { return GetCollection<Features>(nameof(FeaturesCollection)); }
    }

    [Association("ProductsReferencesProductSubfamilies")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
