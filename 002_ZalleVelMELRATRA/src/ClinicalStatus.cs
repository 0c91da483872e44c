/*
 * Maps a clinical status record of a contact, linked through a named association, and exposes its
 * ModifyTime to code that works through IModifyTime.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Clinical status record of a contact.
/// </summary>
public class ClinicalStatus : XPLiteObject, IModifyTime {
    public ClinicalStatus(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fClinicalStatusId;
    [Key(true)]
    public int ClinicalStatusId {
        get { return fClinicalStatusId; }
        set { SetPropertyValue<int>(nameof(ClinicalStatusId), ref fClinicalStatusId, value); }
    }

    Contacts fContactId;
    [Association("ClinicalStatusReferencesContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }

    /// <summary>
    /// Non-nullable, so an unset time is DateTime.MinValue rather than null.
    /// </summary>
    DateTime fModifyTime;
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }
}
