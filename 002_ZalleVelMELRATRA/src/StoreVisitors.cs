/*
 * Persists the in and out visitor counts of one store entrance on one date; several rows for the
 * same store and date are told apart by EntranceNumber.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Visitor count of one store entrance on one date.
/// </summary>
public class StoreVisitors : XPLiteObject {
    public StoreVisitors(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreVisitorId;
    [Key(true)]
    public int StoreVisitorId {
        get { return fStoreVisitorId; }
        set { SetPropertyValue<int>(nameof(StoreVisitorId), ref fStoreVisitorId, value); }
    }

    /// <summary>
    /// Non-nullable, so a new object holds DateTime.MinValue until a date is set.
    /// </summary>
    DateTime fDate;
    public DateTime Date {
        get { return fDate; }
        set { SetPropertyValue<DateTime>(nameof(Date), ref fDate, value); }
    }

    /// <summary>
    /// Plain reference with no association, so Stores lists no visitor rows.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    /// <summary>
    /// Counts are 16-bit and range from -32768 to 32767, so a daily count above that cannot be
    /// stored, and nothing here checks that counts are non-negative.
    /// </summary>
    short fCountIn;
    public short CountIn {
        get { return fCountIn; }
        set { SetPropertyValue<short>(nameof(CountIn), ref fCountIn, value); }
    }

    short fCountOut;
    public short CountOut {
        get { return fCountOut; }
        set { SetPropertyValue<short>(nameof(CountOut), ref fCountOut, value); }
    }

    short fEntranceNumber;
    public short EntranceNumber {
        get { return fEntranceNumber; }
        set { SetPropertyValue<short>(nameof(EntranceNumber), ref fEntranceNumber, value); }
    }
}
