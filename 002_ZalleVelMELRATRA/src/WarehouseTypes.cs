/*
 * Maps a warehouse type through XPO with a generated key, a code and a name, and lists as inverse
 * collections the Causes, MovementAggregates and Movements rows that reference it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Warehouse type of movements, movement aggregates and causes.
/// </summary>
public class WarehouseTypes : XPLiteObject {
    /// <summary>
    /// XPO needs this Session constructor to create and load instances bound to a session.
    /// </summary>
    public WarehouseTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fWarehouseTypeId;
    [Key(true)]
    public int WarehouseTypeId {
        get { return fWarehouseTypeId; }
        set { SetPropertyValue<int>(nameof(WarehouseTypeId), ref fWarehouseTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// Each collection follows one association name, and a row appears in it only when its
    /// reference to this type is set.
    /// </summary>
    [Association("CausesReferencesWarehouseTypes")]
    public XPCollection<Causes> CausesCollection {
        get { return GetCollection<Causes>(nameof(CausesCollection)); }
    }

    [Association("MovementAggregatesReferencesWarehouseTypes")]
    public XPCollection<MovementAggregates> MovementAggregatesCollection {
        get { return GetCollection<MovementAggregates>(nameof(MovementAggregatesCollection)); }
    }

    [Association("MovementsReferencesWarehouseTypes")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }
}
