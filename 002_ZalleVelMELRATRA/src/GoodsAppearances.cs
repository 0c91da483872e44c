/*
 * Maps a goods appearance row to an XPO object whose only persisted member is an integer key that
 * the database generates on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Outward appearance of goods.
/// </summary>
public class GoodsAppearances : XPLiteObject {
    public GoodsAppearances(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fGoodsAppearanceId;
    [Key(true)]
    public int GoodsAppearanceId {
        get { return fGoodsAppearanceId; }
        set { SetPropertyValue<int>(nameof(GoodsAppearanceId), ref fGoodsAppearanceId, value); }
    }
}
