/*
 * Maps a company type with a database-generated key and a code of up to 50 characters; Companies
 * refers to it through its Type property, and no other field describes a type here.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Kind of company (for example CMP or SUP).
/// </summary>
public class CompanyTypes : XPLiteObject {
    public CompanyTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCompanyTypeId;
    [Key(true)]
    public int CompanyTypeId {
        get { return fCompanyTypeId; }
        set { SetPropertyValue<int>(nameof(CompanyTypeId), ref fCompanyTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }
}
