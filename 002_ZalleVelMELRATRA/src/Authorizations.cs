/*
 * Maps an authorization with a database-generated key, the store and user it was issued for, a
 * code and name, creation and expiry times, and Use* members for where, when and by whom it was
 * used. All references here are plain ones without an association, so no back collection is
 * declared for them.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Authorization code issued to a user of a store; the Use* members record where and by whom it was used.
/// </summary>
public class Authorizations : XPLiteObject {
    public Authorizations(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fAuthorizationId;
    [Key(true)]
    public int AuthorizationId {
        get { return fAuthorizationId; }
        set { SetPropertyValue<int>(nameof(AuthorizationId), ref fAuthorizationId, value); }
    }

    /// <summary>
    /// Nullable, unlike CreateTime and ExpireTime, so a record can exist with no use time; null
    /// maps to a database NULL.
    /// </summary>
    DateTime? fUseTime;
    public DateTime? UseTime {
        get { return fUseTime; }
        set { SetPropertyValue<DateTime?>(nameof(UseTime), ref fUseTime, value); }
    }

    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    SecuritySystemUser fUserId;
    public SecuritySystemUser UserId {
        get { return fUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(UserId), ref fUserId, value); }
    }

    string fCode;
    /// <summary>
    /// Column length 50; members without [Size], such as UseNotes, fall back to XPO's default
    /// string length.
    /// </summary>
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

    DateTime fCreateTime;
    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    DateTime fExpireTime;
    public DateTime ExpireTime {
        get { return fExpireTime; }
        set { SetPropertyValue<DateTime>(nameof(ExpireTime), ref fExpireTime, value); }
    }

    string fUseNotes;
    public string UseNotes {
        get { return fUseNotes; }
        set { SetPropertyValue<string>(nameof(UseNotes), ref fUseNotes, value); }
    }

    SecuritySystemUser fUseUserId;
    public SecuritySystemUser UseUserId {
        get { return fUseUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(UseUserId), ref fUseUserId, value); }
    }

    Stores fUseStoreId;
    public Stores UseStoreId {
        get { return fUseStoreId; }
        set { SetPropertyValue<Stores>(nameof(UseStoreId), ref fUseStoreId, value); }
    }

    /// <summary>
    /// A byte, so a cash register number from 0 to 255 fits; a new record starts at 0 until set.
    /// </summary>
    byte fUseCashRegisterId;
    public byte UseCashRegisterId {
        get { return fUseCashRegisterId; }
        set { SetPropertyValue<byte>(nameof(UseCashRegisterId), ref fUseCashRegisterId, value); }
    }
}
