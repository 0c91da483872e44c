/*
 * Maps an appointment with a database-generated key and its contact; the contact reference is one
 * end of a named association, so XPO pairs it with the Contacts member declared under the same
 * name.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Appointment of a contact.
/// </summary>
public class Appointments : XPLiteObject {
    public Appointments(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fAppointmentId;
    [Key(true)]
    public int AppointmentId {
        get { return fAppointmentId; }
        set { SetPropertyValue<int>(nameof(AppointmentId), ref fAppointmentId, value); }
    }

    Contacts fContactId;
    [Association("AppointmentsReferencesContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }
}
