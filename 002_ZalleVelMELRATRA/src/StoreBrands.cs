/*
 * Persists a store brand with a code, a name and an enabled flag, and lists the fidelity card
 * types and products tied to it through named associations.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Brand a store belongs to.
/// </summary>
public class StoreBrands : XPLiteObject {
    public StoreBrands(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreBrandId;
    [Key(true)]
    public int StoreBrandId {
        get { return fStoreBrandId; }
        set { SetPropertyValue<int>(nameof(StoreBrandId), ref fStoreBrandId, value); }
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
    /// Stored as given; nothing in this class reads it, so disabling a brand changes no related
    /// row.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    /// <summary>
    /// Stores points to its brand through a plain reference, so this class has no collection of
    /// stores.
    /// </summary>
    [Association("FidelityCardTypesReferencesStoreBrands")]
    public XPCollection<FidelityCardTypes> FidelityCardTypesCollection {
        get { return GetCollection<FidelityCardTypes>(nameof(FidelityCardTypesCollection)); }
    }

    /// <summary>
    /// The suffix in the association name sets this link apart from any other between the two
    /// classes, and it must match the name on the Products reference for XPO to pair the two ends.
    /// </summary>
    [Association("ProductsReferencesStoreBrands_StoreBrandId")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
