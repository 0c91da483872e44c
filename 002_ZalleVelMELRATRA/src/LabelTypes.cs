/*
 * Maps a label type row to an XPO object that persists only a database-generated integer key.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Type of a label.
/// </summary>
public class LabelTypes : XPLiteObject {
    public LabelTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fLabelTypeId;
    [Key(true)]
    public int LabelTypeId {
        get { return fLabelTypeId; }
        set { SetPropertyValue<int>(nameof(LabelTypeId), ref fLabelTypeId, value); }
    }
}
