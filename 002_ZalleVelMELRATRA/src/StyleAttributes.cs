using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Attribute that tells apart styles of one product, size and color.
/// </summary>
public class StyleAttributes : XPLiteObject {
    public StyleAttributes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fAttributeId;
    [Key(true)]
    public int AttributeId {
        get { return fAttributeId; }
        set { SetPropertyValue<int>(nameof(AttributeId), ref fAttributeId, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }
}
