/*
 * Stores a product family as an XPO row with name, code and two flags. It groups subfamilies,
 * distribution details, attribute groups and features, and each collection is filled from the rows
 * that reference this family. Nothing is stored in the collections themselves.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Product family, split into subfamilies.
/// </summary>
public class ProductFamilies : XPLiteObject {
    public ProductFamilies(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductFamilyId;
    [Key(true)]
    public int ProductFamilyId {
        get { return fProductFamilyId; }
        set { SetPropertyValue<int>(nameof(ProductFamilyId), ref fProductFamilyId, value); }
    }

    string fName;
    /// <summary>
    /// Size(500) gives the name a longer column than the 50 used for the code.
    /// </summary>
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// AfterConstruction sets no defaults, so both flags start false on a new family until a caller
    /// sets them.
    /// </summary>
    bool fIsInventoriable;
    public bool IsInventoriable {
        get { return fIsInventoriable; }
        set { SetPropertyValue<bool>(nameof(IsInventoriable), ref fIsInventoriable, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    /// <summary>
    /// Subfamilies join their family through this name, so setting a subfamily's family reference
    /// adds it here.
    /// </summary>
    [Association("ProductSubfamiliesReferencesProductFamilies")]
    public XPCollection<ProductSubfamilies> ProductSubfamiliesCollection {
        get { return GetCollection<ProductSubfamilies>(nameof(ProductSubfamiliesCollection)); }
    }

    [Association("DistributionDetailsReferencesProductFamilies")]
    public XPCollection<DistributionDetails> DistributionDetailsCollection {
        get { return GetCollection<DistributionDetails>(nameof(DistributionDetailsCollection)); }
    }

    [Association("FamilyAttributeGroupsReferencesProductFamilies")]
    public XPCollection<FamilyAttributeGroups> FamilyAttributeGroupsCollection {
        get { return GetCollection<FamilyAttributeGroups>(nameof(FamilyAttributeGroupsCollection)); }
    }

    /// <summary>
    /// Unlike the other associations here, this one has no name string. Nothing in the name ties it
    /// to a particular reference on Features.
    /// </summary>
    [Association()]
    public XPCollection<Features> FeaturesCollection {
        get { return GetCollection<Features>(nameof(FeaturesCollection)); }
    }
}
