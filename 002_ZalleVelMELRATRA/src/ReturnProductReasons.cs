/*
 * Persists a product return reason with an identity key and a code of up to 50 characters, and
 * lists the movements that cite it. Movements join that list by setting their reference that
 * carries the same association name, and the collection loads on first access.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Reason given when a product is returned.
/// </summary>
public class ReturnProductReasons : XPLiteObject {
    public ReturnProductReasons(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fReturnProductReasonId;
    [Key(true)]
    public int ReturnProductReasonId {
        get { return fReturnProductReasonId; }
        set { SetPropertyValue<int>(nameof(ReturnProductReasonId), ref fReturnProductReasonId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    [Association("MovementsReferencesReturnProductReasons")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }
}
