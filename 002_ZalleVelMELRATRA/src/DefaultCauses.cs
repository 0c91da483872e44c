/*
 * Holds one settings row of five separate references to Causes, each mapped as its own foreign key
 * column with its own association name. The integer key is generated by the database on first
 * save. Every setter goes through SetPropertyValue, so XPO tracks the change and raises property
 * notifications.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Default cause settings; each reference names one cause.
/// </summary>
public class DefaultCauses : XPLiteObject {
    public DefaultCauses(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fDefaultCauseId;
    [Key(true)]
    public int DefaultCauseId {
        get { return fDefaultCauseId; }
        set { SetPropertyValue<int>(nameof(DefaultCauseId), ref fDefaultCauseId, value); }
    }

    /// <summary>
    /// Each reference uses a distinct association name so XPO keeps five independent links; one
    /// Causes row may be named by several of them, and any of them may be null.
    /// </summary>
    Causes fOutCorrectionCauseId;
    [Association("DefaultCausesOutCorrectionCauseId")]
    public Causes OutCorrectionCauseId {
        get { return fOutCorrectionCauseId; }
        set { SetPropertyValue<Causes>(nameof(OutCorrectionCauseId), ref fOutCorrectionCauseId, value); }
    }

    Causes fCauseId;
    [Association("DefaultCausesReferencesCauses")]
    public Causes CauseId {
        get { return fCauseId; }
        set { SetPropertyValue<Causes>(nameof(CauseId), ref fCauseId, value); }
    }

    /// <summary>
    /// CauseId1 to CauseId3 are mapped as stand-alone foreign keys; nothing here orders them or
    /// requires them to differ.
    /// </summary>
    Causes fCauseId1;
    [Association("DefaultCausesReferencesCauses1")]
    public Causes CauseId1 {
        get { return fCauseId1; }
        set { SetPropertyValue<Causes>(nameof(CauseId1), ref fCauseId1, value); }
    }

    Causes fCauseId2;
    [Association("DefaultCausesReferencesCauses2")]
    public Causes CauseId2 {
        get { return fCauseId2; }
        set { SetPropertyValue<Causes>(nameof(CauseId2), ref fCauseId2, value); }
    }

    Causes fCauseId3;
    [Association("DefaultCausesReferencesCauses3")]
    public Causes CauseId3 {
        get { return fCauseId3; }
        set { SetPropertyValue<Causes>(nameof(CauseId3), ref fCauseId3, value); }
    }
}
