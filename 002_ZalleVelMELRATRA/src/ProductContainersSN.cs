/*
 * Stores a row for a product container serial number. It holds only a generated integer key, and
 * no other property is declared on it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Serial number of a product container.
/// </summary>
public class ProductContainersSN : XPLiteObject {
    public ProductContainersSN(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductContainerSNId;
    [Key(true)]
    public int ProductContainerSNId {
        get { return fProductContainerSNId; }
        set { SetPropertyValue<int>(nameof(ProductContainerSNId), ref fProductContainerSNId, value); }
    }
}
