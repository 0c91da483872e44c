/*
 * Persists the minimum and maximum stock quantities for one store and style pair, together with a
 * modification time. Store and style are one-way references with no associations.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Minimum and maximum stock of a style in a store.
/// </summary>
public class ReorderPoints : XPLiteObject {
    public ReorderPoints(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fReorderPointId;
    [Key(true)]
    public int ReorderPointId {
        get { return fReorderPointId; }
        set { SetPropertyValue<int>(nameof(ReorderPointId), ref fReorderPointId, value); }
    }

    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    Styles fStyleId;
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    int fMinQuantity;
    /// <summary>
    /// MinQuantity and MaxQuantity are independent ints; the setters do not compare them, so
    /// negative values or a minimum above the maximum are stored as given.
    /// </summary>
    public int MinQuantity {
        get { return fMinQuantity; }
        set { SetPropertyValue<int>(nameof(MinQuantity), ref fMinQuantity, value); }
    }

    int fMaxQuantity;
    public int MaxQuantity {
        get { return fMaxQuantity; }
        set { SetPropertyValue<int>(nameof(MaxQuantity), ref fMaxQuantity, value); }
    }

    DateTime fModifyTime;
    /// <summary>
    /// Not updated automatically; changing the quantities leaves ModifyTime as it was unless the
    /// caller sets it too.
    /// </summary>
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }
}
