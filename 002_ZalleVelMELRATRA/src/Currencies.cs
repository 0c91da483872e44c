/*
 * Maps a currency whose key is its own three-letter code rather than a generated number, and
 * exposes the buyer plans, countries, order details and movements that refer to it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Currency keyed by its three-letter code (EUR).
/// </summary>
public class Currencies : XPLiteObject {
    public Currencies(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    string fCurrencyId;
    /// <summary>
    /// Key without true: XPO does not generate it, so each new currency needs its code set before
    /// commit, and that code is the foreign-key value stored in referencing tables.
    /// </summary>
    [Size(3), Key]
    public string CurrencyId {
        get { return fCurrencyId; }
        set { SetPropertyValue<string>(nameof(CurrencyId), ref fCurrencyId, value); }
    }

    [Association("BuyerPlansReferencesCurrencies")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    [Association("CountriesReferencesCurrencies")]
    public XPCollection<Countries> CountriesCollection {
        get { return GetCollection<Countries>(nameof(CountriesCollection)); }
    }

    [Association("EntranceGoodsOrderDetailsReferencesCurrencies")]
    public XPCollection<EntranceGoodsOrderDetails> EntranceGoodsOrderDetailsCollection {
        get { return GetCollection<EntranceGoodsOrderDetails>(nameof(EntranceGoodsOrderDetailsCollection)); }
    }

    /// <summary>
    /// Movements refers to a currency twice, so there are two collections, each filled only through
    /// its own association name.
    /// </summary>
    [Association("MovementsReferencesCurrencies")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("MovementsReferencesCurrencies1")]
    public XPCollection<Movements> MovementsCollection1 {
        get { return GetCollection<Movements>(nameof(MovementsCollection1)); }
    }
}
