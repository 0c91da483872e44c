/*
 * Maps a trial lens row through XPO, holding only its generated key and the Contacts object it
 * belongs to.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Trial lens fitted to a contact.
/// </summary>
public class TrialLenses : XPLiteObject {
    public TrialLenses(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fTrialLensId;
    [Key(true)]
    public int TrialLensId {
        get { return fTrialLensId; }
        set { SetPropertyValue<int>(nameof(TrialLensId), ref fTrialLensId, value); }
    }

    Contacts fContactId;
    /// <summary>
    /// Paired by association name with a collection on Contacts, so both sides describe the same
    /// link.
    /// </summary>
    [Association("TrialLensesReferencesContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }
}
