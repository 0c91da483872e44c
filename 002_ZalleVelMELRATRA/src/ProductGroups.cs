/*
 * Stores a product group as an XPO row with a code, a name and an enabled flag. Products and buyer
 * plan products refer to a group, and the two collections return those referencing rows through
 * named associations.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Product group.
/// </summary>
public class ProductGroups : XPLiteObject {
    public ProductGroups(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductGroupId;
    [Key(true)]
    public int ProductGroupId {
        get { return fProductGroupId; }
        set { SetPropertyValue<int>(nameof(ProductGroupId), ref fProductGroupId, value); }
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
    /// The flag defaults to false on a new group because AfterConstruction sets nothing. Products
    /// keep referring to a disabled group unless they are changed.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    /// <summary>
    /// The collection is loaded on first access from BuyerPlanProducts rows whose group reference
    /// points here.
    /// </summary>
    [Association("BuyerPlanProductsReferencesProductGroups")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesProductGroups")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
