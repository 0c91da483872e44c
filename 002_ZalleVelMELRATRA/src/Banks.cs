/*
 * Maps a bank with a generated key, its country through a named association, and the contacts that
 * refer to it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Bank of a contact.
/// </summary>
public class Banks : XPLiteObject {
    public Banks(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fBankId;
    [Key(true)]
    public int BankId {
        get { return fBankId; }
        set { SetPropertyValue<int>(nameof(BankId), ref fBankId, value); }
    }

    Countries fCountryId;
    [Association("BanksReferencesCountries")]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }

    /// <summary>
    /// Unnamed association; GetCollection creates the collection once per object and loads the
    /// related Contacts only on first access.
    /// </summary>
    [Association]
    public XPCollection<Contacts> ContactsCollection {
        get { return GetCollection<Contacts>(nameof(ContactsCollection)); }
    }
}
