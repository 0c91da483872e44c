/*
 * Persists one user-to-role pairing as its own row, so a user holds several roles through several
 * such rows; the user side is a two-way XPO association, while the role side is a plain reference.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Link between a user and one of the roles.
/// </summary>
public class SecuritySystemUserRoles : XPLiteObject {
    public SecuritySystemUserRoles(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fOid;
    /// <summary>
    /// Key(true) makes XPO generate the Guid, so callers leave Oid unset on new links.
    /// </summary>
    [Key(true)]
    public Guid Oid {
        get { return fOid; }
        set { SetPropertyValue<Guid>(nameof(Oid), ref fOid, value); }
    }

    SecuritySystemUser fUsers;
    [Association("SecuritySystemUserRolesReferencesSecuritySystemUser")]
    public SecuritySystemUser Users {
        get { return fUsers; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(Users), ref fUsers, value); }
    }

    SecuritySystemRole fRoles;
    public SecuritySystemRole Roles {
        get { return fRoles; }
        set { SetPropertyValue<SecuritySystemRole>(nameof(Roles), ref fRoles, value); }
    }
}
