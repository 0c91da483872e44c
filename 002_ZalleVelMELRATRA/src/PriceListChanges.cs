/*
 * Persistent price list change row with a generated key and a reference to the product it
 * concerns.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Price list change of a product.
/// </summary>
public class PriceListChanges : XPLiteObject {
    public PriceListChanges(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPriceListChangeId;
    [Key(true)]
    public int PriceListChangeId {
        get { return fPriceListChangeId; }
        set { SetPropertyValue<int>(nameof(PriceListChangeId), ref fPriceListChangeId, value); }
    }

    Products fProductId;
    /// <summary>
    /// Size(4) applies to the column that stores the product reference. The association name links
    /// this property to a collection on Products.
    /// </summary>
    [Size(4), Association("PriceListChangesReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }
}
