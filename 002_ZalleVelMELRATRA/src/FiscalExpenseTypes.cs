/*
 * Maps a fiscal expense type with an integer key generated on first save and lists the movements
 * whose reference uses the shared association name.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Fiscal expense type of a movement.
/// </summary>
public class FiscalExpenseTypes : XPLiteObject {
    public FiscalExpenseTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fFiscalExpenseTypeId;
    [Key(true)]
    public int FiscalExpenseTypeId {
        get { return fFiscalExpenseTypeId; }
        set { SetPropertyValue<int>(nameof(FiscalExpenseTypeId), ref fFiscalExpenseTypeId, value); }
    }

    [Association("MovementsReferencesFiscalExpenseTypes")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }
}
