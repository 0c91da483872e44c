/*
 * Maps a VAT rule of a country with a generated key and an associated country reference; the
 * association name lets Countries list the rules that belong to it and must match the name used
 * there.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// VAT rule of a country.
/// </summary>
public class CountryVatRules : XPLiteObject {
    public CountryVatRules(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCountryVatRuleId;
    [Key(true)]
    public int CountryVatRuleId {
        get { return fCountryVatRuleId; }
        set { SetPropertyValue<int>(nameof(CountryVatRuleId), ref fCountryVatRuleId, value); }
    }

    Countries fCountryId;
    [Association("CountryVatRulesReferencesCountries")]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }
}
