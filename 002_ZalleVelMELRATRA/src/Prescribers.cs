/*
 * Persistent prescriber record holding only a generated key and a reference to a Countries row.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Prescriber of optical prescriptions.
/// </summary>
public class Prescribers : XPLiteObject {
    public Prescribers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPrescriberId;
    [Key(true)]
    public int PrescriberId {
        get { return fPrescriberId; }
        set { SetPropertyValue<int>(nameof(PrescriberId), ref fPrescriberId, value); }
    }

    /// <summary>
    /// Holds the referenced Countries object itself, which XPO stores as that row's key; it stays
    /// null until set.
    /// </summary>
    Countries fCountryId;
    [Association]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }
}
