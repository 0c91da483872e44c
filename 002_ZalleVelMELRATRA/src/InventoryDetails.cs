/*
 * Maps one counted row of an inventory: the parent count, the style and a decimal quantity. The
 * integer key is generated on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Counted quantity of one style in an inventory.
/// </summary>
public class InventoryDetails : XPLiteObject {
    public InventoryDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fInventoryDetailsId;
    [Key(true)]
    public int InventoryDetailsId {
        get { return fInventoryDetailsId; }
        set { SetPropertyValue<int>(nameof(InventoryDetailsId), ref fInventoryDetailsId, value); }
    }

    /// <summary>
    /// Setting this places the row in the parent's InventoryDetailsCollection through the shared
    /// association.
    /// </summary>
    Inventories fInventoryId;
    [Association("InventoryDetailsReferencesInventories")]
    public Inventories InventoryId {
        get { return fInventoryId; }
        set { SetPropertyValue<Inventories>(nameof(InventoryId), ref fInventoryId, value); }
    }

    /// <summary>
    /// One-way reference; nothing here keeps one row per style within an inventory.
    /// </summary>
    Styles fStyleId;
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    decimal fQuantity;
    public decimal Quantity {
        get { return fQuantity; }
        set { SetPropertyValue<decimal>(nameof(Quantity), ref fQuantity, value); }
    }
}
