/*
 * Persistent lookup of cash-register payment methods. Each row has a generated key, three
 * 50-character codes and a 500-character name. Association collections hold the money movement
 * types and money movements that use each method.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Payment method accepted at the cash register.
/// </summary>
public class PosPaymentTypes : XPLiteObject {
    public PosPaymentTypes(Session session) : base(session) { }

    /// <summary>
    /// Only calls the base, so a new object starts with every code and the name set to null.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPosPaymentTypeId;
    [Key(true)]
    public int PosPaymentTypeId {
        get { return fPosPaymentTypeId; }
        set { SetPropertyValue<int>(nameof(PosPaymentTypeId), ref fPosPaymentTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    string fCategoryCode;
    [Size(50)]
    public string CategoryCode {
        get { return fCategoryCode; }
        set { SetPropertyValue<string>(nameof(CategoryCode), ref fCategoryCode, value); }
    }

    /// <summary>
    /// Kept in its own 50-character column next to Code and CategoryCode; nothing in this class
    /// ties the three values together.
    /// </summary>
    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    [Association("MoneyMovementTypesReferencesPosPaymentTypes")]
    public XPCollection<MoneyMovementTypes> MoneyMovementTypesCollection {
        get { return GetCollection<MoneyMovementTypes>(nameof(MoneyMovementTypesCollection)); }
    }

    /// <summary>
    /// Like the collection above, it is filled lazily from the rows whose reference points at this
    /// object under the matching association name.
    /// </summary>
    [Association("MoneyMovementsReferencesPosPaymentTypes")]
    public XPCollection<MoneyMovements> MoneyMovementsCollection {
        get { return GetCollection<MoneyMovements>(nameof(MoneyMovementsCollection)); }
    }
}
