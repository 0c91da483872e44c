/*
 * Maps the rate of one VAT code in one country: a plain reference to the VAT code, the rate, a
 * code and name, the country through a named association, a department number for fiscal printers,
 * and the contacts that use this country VAT.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Rate of a VAT code in one country, as a percentage (22 means 22%).
/// </summary>
public class CountryVats : XPLiteObject {
    public CountryVats(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCountryVatId;
    [Key(true)]
    public int CountryVatId {
        get { return fCountryVatId; }
        set { SetPropertyValue<int>(nameof(CountryVatId), ref fCountryVatId, value); }
    }

    Vats fVatId;
    public Vats VatId {
        get { return fVatId; }
        set { SetPropertyValue<Vats>(nameof(VatId), ref fVatId, value); }
    }

    /// <summary>
    /// A percentage: 22 on an amount of 100 gives 22. As a float it holds about seven significant
    /// digits, so 22.5 is exact while 4.1 is stored as its nearest binary value.
    /// </summary>
    float fRate;
    public float Rate {
        get { return fRate; }
        set { SetPropertyValue<float>(nameof(Rate), ref fRate, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    Countries fCountryId;
    [Association("CountryVatsReferencesCountries")]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }

    /// <summary>
    /// An int with no range check here; a new row starts at 0.
    /// </summary>
    int fFiscalPrinterDepartment;
    public int FiscalPrinterDepartment {
        get { return fFiscalPrinterDepartment; }
        set { SetPropertyValue<int>(nameof(FiscalPrinterDepartment), ref fFiscalPrinterDepartment, value); }
    }

    [Association("ContactsReferencesCountryVats")]
    public XPCollection<Contacts> ContactsCollection {
        get { return GetCollection<Contacts>(nameof(ContactsCollection)); }
    }
}
