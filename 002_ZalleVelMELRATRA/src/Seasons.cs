/*
 * Persists a season with a name, code, type, year, enabled flag and optional start, end and
 * sale-end dates. It exposes six collections of rows that refer to it: buyer plans, linkages,
 * movement aggregates, movements, products and store order details. Each collection pairs with the
 * reference of the same association name on its other type and is loaded on first access.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Season (or lot) of products and movements.
/// </summary>
public class Seasons : XPLiteObject {
    public Seasons(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fSeasonId;
    [Key(true)]
    public int SeasonId {
        get { return fSeasonId; }
        set { SetPropertyValue<int>(nameof(SeasonId), ref fSeasonId, value); }
    }

    string fName;
    /// <summary>
    /// Name allows up to 500 characters, while Code below allows 50.
    /// </summary>
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    int fSeasonType;
    /// <summary>
    /// A plain int; no set of allowed season types is defined here.
    /// </summary>
    public int SeasonType {
        get { return fSeasonType; }
        set { SetPropertyValue<int>(nameof(SeasonType), ref fSeasonType, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    bool fIsEnabled;
    /// <summary>
    /// New seasons start disabled, because AfterConstruction sets no defaults.
    /// </summary>
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    short fSeasonYear;
    /// <summary>
    /// A short, so values from -32768 to 32767 fit; it is not derived from StartDate.
    /// </summary>
    public short SeasonYear {
        get { return fSeasonYear; }
        set { SetPropertyValue<short>(nameof(SeasonYear), ref fSeasonYear, value); }
    }

    DateTime? fStartDate;
    /// <summary>
    /// StartDate, EndDate and SaleEndDate are nullable, with null meaning not set; nothing here
    /// checks their order.
    /// </summary>
    public DateTime? StartDate {
        get { return fStartDate; }
        set { SetPropertyValue<DateTime?>(nameof(StartDate), ref fStartDate, value); }
    }

    DateTime? fEndDate;
    public DateTime? EndDate {
        get { return fEndDate; }
        set { SetPropertyValue<DateTime?>(nameof(EndDate), ref fEndDate, value); }
    }

    DateTime? fSaleEndDate;
    public DateTime? SaleEndDate {
        get { return fSaleEndDate; }
        set { SetPropertyValue<DateTime?>(nameof(SaleEndDate), ref fSaleEndDate, value); }
    }

    [Association("BuyerPlansReferencesSeasons")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    [Association("LinkagesReferencesSeasons")]
    public XPCollection<Linkages> LinkagesCollection {
        get { return GetCollection<Linkages>(nameof(LinkagesCollection)); }
    }

    [Association("MovementAggregatesReferencesSeasons")]
    public XPCollection<MovementAggregates> MovementAggregatesCollection {
        get { return GetCollection<MovementAggregates>(nameof(MovementAggregatesCollection)); }
    }

    [Association("MovementsReferencesSeasons")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("ProductsReferencesSeasons")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }

    [Association("StoreOrderDetailsReferencesSeasons")]
    public XPCollection<StoreOrderDetails> StoreOrderDetailsCollection {
        get { return GetCollection<StoreOrderDetails>(nameof(StoreOrderDetailsCollection)); }
    }
}
