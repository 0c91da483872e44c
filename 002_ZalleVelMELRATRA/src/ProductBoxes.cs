/*
 * Stores a box a product is packed in as an XPO row. It holds a reference to its product, and the
 * purchase order product rows that point at it are returned through a collection.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Box a product is packed in.
/// </summary>
public class ProductBoxes : XPLiteObject {
    public ProductBoxes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductBoxId;
    [Key(true)]
    public int ProductBoxId {
        get { return fProductBoxId; }
        set { SetPropertyValue<int>(nameof(ProductBoxId), ref fProductBoxId, value); }
    }

    Products fProductId;
    /// <summary>
    /// Assigning this reference also updates the product's matching collection when that collection
    /// is already loaded, because both ends share one association name.
    /// </summary>
    [Association("ProductBoxesReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    /// <summary>
    /// The collection is filled from PurchaseOrderProducts rows whose box reference points here.
    /// </summary>
    [Association("PurchaseOrderProductsReferencesProductBoxes")]
    public XPCollection<PurchaseOrderProducts> PurchaseOrderProductsCollection {
        get { return GetCollection<PurchaseOrderProducts>(nameof(PurchaseOrderProductsCollection)); }
    }
}
