/*
 * Maps a currency division table row to an XPO object whose only persisted member is an integer
 * key that the database generates when the row is first saved.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Division of a currency.
/// </summary>
public class CurrencyDivisions : XPLiteObject {
    public CurrencyDivisions(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCurrencyDivisionId;
    [Key(true)]
    public int CurrencyDivisionId {
        get { return fCurrencyDivisionId; }
        set { SetPropertyValue<int>(nameof(CurrencyDivisionId), ref fCurrencyDivisionId, value); }
    }
}
