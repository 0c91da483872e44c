/*
 * Maps a keratometry row that belongs to a contact through an association. The integer key is
 * generated on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Keratometry measurement of a contact.
/// </summary>
public class Keratometry : XPLiteObject {
    public Keratometry(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fKeratometryId;
    [Key(true)]
    public int KeratometryId {
        get { return fKeratometryId; }
        set { SetPropertyValue<int>(nameof(KeratometryId), ref fKeratometryId, value); }
    }

    Contacts fContactId;
    [Association("KeratometryReferencesContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }
}
