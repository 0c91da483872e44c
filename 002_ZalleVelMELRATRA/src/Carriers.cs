/*
 * Persistent carrier record: code, name, postal address, country, owning company and an external
 * code. It also holds back-collections of the delivery documents, orders and buyer plans that
 * point at it through the named associations. Lists and lookups that call ToString show the Name.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

public class Carriers : XPLiteObject {
    public Carriers(Session session) : base(session) { }

    /// <summary>
    /// Only calls the base, so a new carrier starts with every field at its type default.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fCarrierId;
    /// <summary>
    /// Key(true) lets XPO generate the integer key when the object is saved, so a new carrier holds
    /// CarrierId 0 until then.
    /// </summary>
    [Key(true)]
    public int CarrierId {
        get { return fCarrierId; }
        set { SetPropertyValue<int>(nameof(CarrierId), ref fCarrierId, value); }
    }

    string fCode;
    [Size(10)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// Name and Adress carry no Size attribute, so XPO's default string column length applies to
    /// them, unlike the sized fields around them.
    /// </summary>
    string fName;

    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    string fAdress;

    public string Adress {
        get { return fAdress; }
        set { SetPropertyValue<string>(nameof(Adress), ref fAdress, value); }
    }

    string fPostalCode;

    /// <summary>
    /// PostalCode allows 6 characters and Province 2, so longer values exceed the mapped columns.
    /// </summary>
    [Size(6)]
    public string PostalCode {
        get { return fPostalCode; }
        set { SetPropertyValue<string>(nameof(PostalCode), ref fPostalCode, value); }
    }

    string fCity;
    [Size(50)]
    public string City {
        get { return fCity; }
        set { SetPropertyValue<string>(nameof(City), ref fCity, value); }
    }

    string fProvince;
    [Size(2)]
    public string Province {
        get { return fProvince; }
        set { SetPropertyValue<string>(nameof(Province), ref fProvince, value); }
    }

    Countries fCountryId;

    [Association("CarriersReferencesCountries")]
    public Countries CountryId {
        get { return fCountryId; }
        set { SetPropertyValue<Countries>(nameof(CountryId), ref fCountryId, value); }
    }

    Companies fCompanyId;

    [Association("CarriersReferencesCompanies")]
    public Companies CompanyId {
        get { return fCompanyId; }
        set { SetPropertyValue<Companies>(nameof(CompanyId), ref fCompanyId, value); }
    }

    string fExternalCode;

    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }


    [Association("DeliveryDocumentsReferencesCarriers")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection)); }
    }

    [Association("OrdersReferencesCarriers")]
    public XPCollection<Orders> OrdersCollection {
        get { return GetCollection<Orders>(nameof(OrdersCollection)); }
    }

    [Association("BuyerPlansReferencesCarriers")]
    public XPCollection<BuyerPlans> BuyerPlansCollection {
        get { return GetCollection<BuyerPlans>(nameof(BuyerPlansCollection)); }
    }

    /// <summary>
    /// Returns Name, which may be null for a carrier that has none.
    /// </summary>
    public override string ToString() {
        return Name;
    }
}
