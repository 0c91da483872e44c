/*
 * Maps a store stock count: the store, an optional number, a start time and a certification time.
 * Counted quantities live in InventoryDetails rows, and related movements point back through their
 * own association. The integer key is generated on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Stock count of a store; CertifyTime is set once the count is certified.
/// </summary>
public class Inventories : XPLiteObject {
    public Inventories(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fInventoryId;
    [Key(true)]
    public int InventoryId {
        get { return fInventoryId; }
        set { SetPropertyValue<int>(nameof(InventoryId), ref fInventoryId, value); }
    }

    /// <summary>
    /// One-way reference; Stores gets no collection of inventories from this mapping.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    /// <summary>
    /// Nullable, so a count may be saved before it has a number.
    /// </summary>
    int? fInventoryNumber;
    public int? InventoryNumber {
        get { return fInventoryNumber; }
        set { SetPropertyValue<int?>(nameof(InventoryNumber), ref fInventoryNumber, value); }
    }

    DateTime fStartTime;
    public DateTime StartTime {
        get { return fStartTime; }
        set { SetPropertyValue<DateTime>(nameof(StartTime), ref fStartTime, value); }
    }

    /// <summary>
    /// Nullable, unlike StartTime, so NULL marks a count not yet certified; nothing here stops
    /// later edits once it is set.
    /// </summary>
    DateTime? fCertifyTime;
    public DateTime? CertifyTime {
        get { return fCertifyTime; }
        set { SetPropertyValue<DateTime?>(nameof(CertifyTime), ref fCertifyTime, value); }
    }

    /// <summary>
    /// Loaded on first access from InventoryDetails rows whose InventoryId uses this association
    /// name.
    /// </summary>
    [Association("InventoryDetailsReferencesInventories")]
    public XPCollection<InventoryDetails> InventoryDetailsCollection {
        get { return GetCollection<InventoryDetails>(nameof(InventoryDetailsCollection)); }
    }

    [Association("MovementsReferencesInventories")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }
}
