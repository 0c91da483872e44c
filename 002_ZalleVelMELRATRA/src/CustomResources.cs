/*
 * Maps a custom resource table row to an XPO object that persists only an integer key, which the
 * database generates when the row is first saved.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Custom resource.
/// </summary>
public class CustomResources : XPLiteObject {
    public CustomResources(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCustomResourceId;
    [Key(true)]
    public int CustomResourceId {
        get { return fCustomResourceId; }
        set { SetPropertyValue<int>(nameof(CustomResourceId), ref fCustomResourceId, value); }
    }
}
