/*
 * Maps an employee row through XPO with a generated key and a code that Size(50) limits to a
 * 50-character column.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Employee who made a receipt.
/// </summary>
public class UserEmployees : XPLiteObject {
    public UserEmployees(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fUserEmployeeId;
    [Key(true)]
    public int UserEmployeeId {
        get { return fUserEmployeeId; }
        set { SetPropertyValue<int>(nameof(UserEmployeeId), ref fUserEmployeeId, value); }
    }

    /// <summary>
    /// SetPropertyValue stores the value and raises change notification only when it differs from
    /// the current one.
    /// </summary>
    string fUserEmploeeCode;
    [Size(50)]
    public string UserEmploeeCode {
        get { return fUserEmploeeCode; }
        set { SetPropertyValue<string>(nameof(UserEmploeeCode), ref fUserEmploeeCode, value); }
    }
}
