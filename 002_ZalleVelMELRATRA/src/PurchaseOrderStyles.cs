/*
 * Stores the quantity of one style within a purchase order product, as an XPO row keyed by a
 * generated Guid. It belongs to a purchase order product through a named association. Goods
 * entrance order details and movements refer back to it, and their collections are filled from
 * those rows.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Quantity of one style in a purchase order product.
/// </summary>
public class PurchaseOrderStyles : XPLiteObject {
    public PurchaseOrderStyles(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fPurchaseOrderStyleGuid;
    [Key(true)]
    public Guid PurchaseOrderStyleGuid {
        get { return fPurchaseOrderStyleGuid; }
        set { SetPropertyValue<Guid>(nameof(PurchaseOrderStyleGuid), ref fPurchaseOrderStyleGuid, value); }
    }

    PurchaseOrderProducts fPurchaseOrderProductGuid;
    /// <summary>
    /// Assigning the parent adds this row to that purchase order product's style collection when
    /// that collection is loaded.
    /// </summary>
    [Association("PurchaseOrderStylesReferencesPurchaseOrderProducts")]
    public PurchaseOrderProducts PurchaseOrderProductGuid {
        get { return fPurchaseOrderProductGuid; }
        set { SetPropertyValue<PurchaseOrderProducts>(nameof(PurchaseOrderProductGuid), ref fPurchaseOrderProductGuid, value); }
    }

    /// <summary>
    /// A one-way reference, so Styles has no collection of purchase order styles.
    /// </summary>
    Styles fStyleId;
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    /// <summary>
    /// A decimal, so fractional quantities are allowed, and nothing here rejects zero or negative
    /// values.
    /// </summary>
    decimal fQuantity;
    public decimal Quantity {
        get { return fQuantity; }
        set { SetPropertyValue<decimal>(nameof(Quantity), ref fQuantity, value); }
    }

    [Association("EntranceGoodsOrderDetailsReferencesPurchaseOrderStyles")]
    public XPCollection<EntranceGoodsOrderDetails> EntranceGoodsOrderDetailsCollection {
        get { return GetCollection<EntranceGoodsOrderDetails>(nameof(EntranceGoodsOrderDetailsCollection)); }
    }

    /// <summary>
    /// The collection lists the movements that point at this style row, and it is loaded on first
    /// access.
    /// </summary>
    [Association("MovementsReferencesPurchaseOrderStyles")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }
}
