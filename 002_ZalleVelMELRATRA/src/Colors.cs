/*
 * Maps a colour with a code, a name, an external code and a group; the group is a plain reference
 * without association, so nothing links back from ColorGroups.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Color of styles.
/// </summary>
public class Colors : XPLiteObject {
    public Colors(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fColorId;
    [Key(true)]
    public int ColorId {
        get { return fColorId; }
        set { SetPropertyValue<int>(nameof(ColorId), ref fColorId, value); }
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
    /// Named ColorGroupId yet typed ColorGroups: the property holds the group object, and XPO
    /// stores only its key in the column.
    /// </summary>
    ColorGroups fColorGroupId;
    public ColorGroups ColorGroupId {
        get { return fColorGroupId; }
        set { SetPropertyValue<ColorGroups>(nameof(ColorGroupId), ref fColorGroupId, value); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }
}
