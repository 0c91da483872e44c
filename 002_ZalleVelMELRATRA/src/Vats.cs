/*
 * Maps a VAT code through XPO with a generated key, code, name and external code, and exposes the
 * rows of other tables that point at it as collections. Movements references it twice, through two
 * separately named associations, so each of those references has its own collection here.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// VAT code; the rate of each country is kept in CountryVats.
/// </summary>
public class Vats : XPLiteObject {
    public Vats(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fVatId;
    [Key(true)]
    public int VatId {
        get { return fVatId; }
        set { SetPropertyValue<int>(nameof(VatId), ref fVatId, value); }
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

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    [Association("BuyerPlanProductsReferencesVats")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    /// <summary>
    /// MovementsCollection and MovementsCollection1 follow different Movements references, and the
    /// association name, not the property name, decides which reference each one follows.
    /// </summary>
    [Association("MovementsReferencesVats")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("MovementsReferencesVats1")]
    public XPCollection<Movements> MovementsCollection1 {
        get { return GetCollection<Movements>(nameof(MovementsCollection1)); }
    }

    [Association("ProductsReferencesVats")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }

    /// <summary>
    /// Like the other collections, GetCollection builds it on first access and the session loads
    /// its items from the database.
    /// </summary>
    [Association("StoreDayCloseVatsReferencesVats")]
    public XPCollection<StoreDayCloseVats> StoreDayCloseVatsCollection {
        get { return GetCollection<StoreDayCloseVats>(nameof(StoreDayCloseVatsCollection)); }
    }

    [Association()]
    public XPCollection<Contacts> ContactsCollection {
        get { return GetCollection<Contacts>(nameof(ContactsCollection)); }
    }
}
