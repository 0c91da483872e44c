/*
 * Maps a unit of measure through XPO: a generated key, a short code and a longer name, plus
 * inverse collections of the BuyerPlanProducts and Products rows that use the unit.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Unit of measure of products.
/// </summary>
public class UnitsOfMeasure : XPLiteObject {
    public UnitsOfMeasure(Session session) : base(session) { }

    /// <summary>
    /// XPO calls this only for newly created objects, not for ones loaded from the database, and no
    /// defaults are set here.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fUnitOfMeasureId;
    [Key(true)]
    public int UnitOfMeasureId {
        get { return fUnitOfMeasureId; }
        set { SetPropertyValue<int>(nameof(UnitOfMeasureId), ref fUnitOfMeasureId, value); }
    }

    string fCode;
    /// <summary>
    /// Size(50) sets the column length for the code, against 500 for Name.
    /// </summary>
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

    [Association("BuyerPlanProductsReferencesUnitsOfMeasure")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection {
        get { return GetCollection<BuyerPlanProducts>(nameof(BuyerPlanProductsCollection)); }
    }

    [Association("ProductsReferencesUnitsOfMeasure")]
    public XPCollection<Products> ProductsCollection {
        get { return GetCollection<Products>(nameof(ProductsCollection)); }
    }
}
