/*
 * Holds only a generated key and a reference to a product. It has no other columns, so the link is
 * the whole row.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Supplier of a product.
/// </summary>
public class ProductSuppliers : XPLiteObject {
    public ProductSuppliers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductSupplierId;
    [Key(true)]
    public int ProductSupplierId {
        get { return fProductSupplierId; }
        set { SetPropertyValue<int>(nameof(ProductSupplierId), ref fProductSupplierId, value); }
    }

    Products fProductId;
    /// <summary>
    /// The association carries no name string, so nothing in the name ties it to a particular
    /// collection on Products.
    /// </summary>
    [Association()]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }
}
