/*
 * Maps an assignment of a price list to a store over a date range, with an external code and
 * notes. PriceListId and StoreId are plain references without association, so they store
 * foreign-key values but give no back collection.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Assigns a price list to a store for a validity period.
/// </summary>
public class B2CPriceLists : XPLiteObject {
    public B2CPriceLists(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fB2CPriceListId;
    [Key(true)]
    public int B2CPriceListId {
        get { return fB2CPriceListId; }
        set { SetPropertyValue<int>(nameof(B2CPriceListId), ref fB2CPriceListId, value); }
    }

    PriceLists fPriceListId;
    public PriceLists PriceListId {
        get { return fPriceListId; }
        set { SetPropertyValue<PriceLists>(nameof(PriceListId), ref fPriceListId, value); }
    }

    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    /// <summary>
    /// Both dates are non-nullable, so an unset bound is DateTime.MinValue rather than null;
    /// nothing here requires StartDate to precede EndDate.
    /// </summary>
    DateTime fStartDate;
    public DateTime StartDate {
        get { return fStartDate; }
        set { SetPropertyValue<DateTime>(nameof(StartDate), ref fStartDate, value); }
    }

    DateTime fEndDate;
    public DateTime EndDate {
        get { return fEndDate; }
        set { SetPropertyValue<DateTime>(nameof(EndDate), ref fEndDate, value); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    /// <summary>
    /// Notes allows 500 characters, against 50 for ExternalCode.
    /// </summary>
    string fNotes;
    [Size(500)]
    public string Notes {
        get { return fNotes; }
        set { SetPropertyValue<string>(nameof(Notes), ref fNotes, value); }
    }
}
