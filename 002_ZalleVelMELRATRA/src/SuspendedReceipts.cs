/*
 * Persists a held receipt as just an identity and the contact it belongs to.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Receipt put on hold for a contact.
/// </summary>
public class SuspendedReceipts : XPLiteObject {
    public SuspendedReceipts(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fSuspendedReceiptId;
    [Key(true)]
    public int SuspendedReceiptId {
        get { return fSuspendedReceiptId; }
        set { SetPropertyValue<int>(nameof(SuspendedReceiptId), ref fSuspendedReceiptId, value); }
    }

    Contacts fContactId;
    /// <summary>
    /// Two-way: setting ContactId adds the receipt to the contact's collection with the same
    /// association name, and null leaves it without a contact.
    /// </summary>
    [Association("SuspendedReceiptsReferencesContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }
}
