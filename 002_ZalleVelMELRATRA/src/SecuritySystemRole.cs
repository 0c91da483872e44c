/*
 * Persists a role with a generated Guid key and a name of up to 100 characters. No user collection
 * is declared here, so role membership is reached from SecuritySystemUser.UserRoles.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Role a user can have.
/// </summary>
public class SecuritySystemRole : XPLiteObject {
    public SecuritySystemRole(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fOid;
    [Key(true)]
    public Guid Oid {
        get { return fOid; }
        set { SetPropertyValue<Guid>(nameof(Oid), ref fOid, value); }
    }

    string fName;
    [Size(100)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }
}
