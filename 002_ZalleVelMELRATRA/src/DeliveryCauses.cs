/*
 * Maps a delivery cause row with an integer key generated on first save and two independent
 * references to Causes, each tied to its own association.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Delivery cause row; it references two causes.
/// </summary>
public class DeliveryCauses : XPLiteObject {
    public DeliveryCauses(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fDeliveryCauseId;
    [Key(true)]
    public int DeliveryCauseId {
        get { return fDeliveryCauseId; }
        set { SetPropertyValue<int>(nameof(DeliveryCauseId), ref fDeliveryCauseId, value); }
    }

    Causes fCauseId;
    [Association("DeliveryCausesReferencesCauses")]
    public Causes CauseId {
        get { return fCauseId; }
        set { SetPropertyValue<Causes>(nameof(CauseId), ref fCauseId, value); }
    }

    /// <summary>
    /// The separate association name keeps this link apart from CauseId, so both may point at the
    /// same or different Causes rows.
    /// </summary>
    Causes fCauseId1;
    [Association("DeliveryCausesReferencesCauses1")]
    public Causes CauseId1 {
        get { return fCauseId1; }
        set { SetPropertyValue<Causes>(nameof(CauseId1), ref fCauseId1, value); }
    }
}
