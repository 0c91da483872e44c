using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Tablet on which a receipt was made.
/// </summary>
public class Tablets : XPLiteObject {
    public Tablets(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fTabletId;
    [Key(true)]
    public int TabletId {
        get { return fTabletId; }
        set { SetPropertyValue<int>(nameof(TabletId), ref fTabletId, value); }
    }

    string fCode;
    /// <summary>
    /// Nothing here makes the code unique, so two tablets can share one; TabletId is what
    /// identifies a tablet.
    /// </summary>
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }
}
