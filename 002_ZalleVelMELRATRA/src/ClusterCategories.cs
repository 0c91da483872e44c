/*
 * Maps a cluster category shared by three kinds of cluster: buyer plans, contact clusters and
 * store clusters each refer to it through their own named association, and this class exposes the
 * matching collections.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Category of store, contact and buyer plan clusters.
/// </summary>
public class ClusterCategories : XPLiteObject {
    public ClusterCategories(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fClusterCategoryId;
    [Key(true)]
    public int ClusterCategoryId {
        get { return fClusterCategoryId; }
        set { SetPropertyValue<int>(nameof(ClusterCategoryId), ref fClusterCategoryId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// Each collection loads lazily on first access, so reading all three issues three separate
    /// queries; each name must equal the one on the referencing class.
    /// </summary>
    [Association("BuyerPlansReferencesClusterCategories")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    [Association("ContactClustersReferencesClusterCategories")]
    public XPCollection<ContactClusters> ContactClustersCollection {
        get { return GetCollection<ContactClusters>(nameof(ContactClustersCollection)); }
    }

    [Association("StoreClustersReferencesClusterCategories")]
    public XPCollection<StoreClusters> StoreClustersCollection {
        get { return GetCollection<StoreClusters>(nameof(StoreClustersCollection)); }
    }
}
