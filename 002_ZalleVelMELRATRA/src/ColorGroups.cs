/*
 * Maps a colour group with a database-generated key and a code of up to 50 characters; Colors
 * points at it through a plain reference, so no collection of colours is kept here.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Group of colors.
/// </summary>
public class ColorGroups : XPLiteObject {
    public ColorGroups(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fColorGroupId;
    [Key(true)]
    public int ColorGroupId {
        get { return fColorGroupId; }
        set { SetPropertyValue<int>(nameof(ColorGroupId), ref fColorGroupId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }
}
