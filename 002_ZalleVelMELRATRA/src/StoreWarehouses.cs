/*
 * Persists one pairing of a store with a warehouse type, which records the warehouse types a store
 * has.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Warehouse type available at a store.
/// </summary>
public class StoreWarehouses : XPLiteObject {
    public StoreWarehouses(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStoreWarehouseId;
    [Key(true)]
    public int StoreWarehouseId {
        get { return fStoreWarehouseId; }
        set { SetPropertyValue<int>(nameof(StoreWarehouseId), ref fStoreWarehouseId, value); }
    }

    /// <summary>
    /// Both references are plain, so neither Stores nor WarehouseTypes keeps a collection of these
    /// rows, and nothing here stops the same pair from being stored twice.
    /// </summary>
    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    WarehouseTypes fWarehouseTypeId;
    public WarehouseTypes WarehouseTypeId {
        get { return fWarehouseTypeId; }
        set { SetPropertyValue<WarehouseTypes>(nameof(WarehouseTypeId), ref fWarehouseTypeId, value); }
    }
}
