/*
 * Maps a job that links one entrance goods row to one location, each through an association whose
 * other end lists its jobs. The integer key is generated on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Job on received goods at a location.
/// </summary>
public class Jobs : XPLiteObject {
    public Jobs(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fJobId;
    [Key(true)]
    public int JobId {
        get { return fJobId; }
        set { SetPropertyValue<int>(nameof(JobId), ref fJobId, value); }
    }

    EntranceGoods fEntranceGoodsId;
    [Association("JobsReferencesEntranceGoods")]
    public EntranceGoods EntranceGoodsId {
        get { return fEntranceGoodsId; }
        set { SetPropertyValue<EntranceGoods>(nameof(EntranceGoodsId), ref fEntranceGoodsId, value); }
    }

    Locations fLocationId;
    [Association("JobsReferencesLocations")]
    public Locations LocationId {
        get { return fLocationId; }
        set { SetPropertyValue<Locations>(nameof(LocationId), ref fLocationId, value); }
    }
}
