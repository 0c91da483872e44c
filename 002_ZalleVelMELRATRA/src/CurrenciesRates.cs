/*
 * Maps only the database-generated integer key of a currency rate; an instance carries nothing but
 * its id, which is 0 until the first commit.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Rate of a currency.
/// </summary>
public class CurrenciesRates : XPLiteObject {
    public CurrenciesRates(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCurrenciesRateId;
    [Key(true)]
    public int CurrenciesRateId {
        get { return fCurrenciesRateId; }
        set { SetPropertyValue<int>(nameof(CurrenciesRateId), ref fCurrenciesRateId, value); }
    }
}
