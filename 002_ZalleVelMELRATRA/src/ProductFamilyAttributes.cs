/*
 * Links one product to one family attribute as an XPO row. Both references are named associations,
 * so the row shows up in the product's collection and in the family attribute's collection.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Family attribute of a product.
/// </summary>
public class ProductFamilyAttributes : XPLiteObject {
    public ProductFamilyAttributes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fProductFamilyAttributeId;
    [Key(true)]
    public int ProductFamilyAttributeId {
        get { return fProductFamilyAttributeId; }
        set { SetPropertyValue<int>(nameof(ProductFamilyAttributeId), ref fProductFamilyAttributeId, value); }
    }

    /// <summary>
    /// Nothing in this class stops a product from being linked to the same family attribute more
    /// than once.
    /// </summary>
    Products fProductId;
    [Association("ProductFamilyAttributesReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    FamilyAttributes fFamilyAttributeId;
    [Association("ProductFamilyAttributesReferencesFamilyAttributes")]
    public FamilyAttributes FamilyAttributeId {
        get { return fFamilyAttributeId; }
        set { SetPropertyValue<FamilyAttributes>(nameof(FamilyAttributeId), ref fFamilyAttributeId, value); }
    }
}
