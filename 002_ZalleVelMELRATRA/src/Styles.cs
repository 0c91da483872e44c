/*
 * Persists one saleable variant of a product, fixed by a size and a color, with its codes and
 * modification time. It owns the two-way link to its barcodes and exposes, through named
 * associations, the order rows, movements, aggregates, plan rows and voucher generators that refer
 * to it. Size and color are plain references, so setting them adds nothing to collections on Sizes
 * or Colors.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Saleable variant of a product: one size and one color.
/// </summary>
public class Styles : XPLiteObject {
    public Styles(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fStyleId;
    /// <summary>
    /// Identity assigned by the database when a new style is saved.
    /// </summary>
    [Key(true)]
    public int StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<int>(nameof(StyleId), ref fStyleId, value); }
    }

    /// <summary>
    /// Nothing here stops two styles of the same product from sharing one size and color.
    /// </summary>
    Sizes fSizeId;
    public Sizes SizeId {
        get { return fSizeId; }
        set { SetPropertyValue<Sizes>(nameof(SizeId), ref fSizeId, value); }
    }

    Colors fColorId;
    public Colors ColorId {
        get { return fColorId; }
        set { SetPropertyValue<Colors>(nameof(ColorId), ref fColorId, value); }
    }

    Products fProductId;
    /// <summary>
    /// Two-way: setting ProductId updates the collection on Products that carries this association
    /// name.
    /// </summary>
    [Association("StylesReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    /// <summary>
    /// A bare integer, not a reference, so no related object is loaded and no key is checked; a new
    /// style holds 0 here.
    /// </summary>
    int fAttributeId;
    public int AttributeId {
        get { return fAttributeId; }
        set { SetPropertyValue<int>(nameof(AttributeId), ref fAttributeId, value); }
    }

    /// <summary>
    /// Paired with StyleBarcodes.StyleId by the shared name, so adding a barcode here sets its
    /// StyleId to this style and removing it clears that reference.
    /// </summary>
    [Association("StyleBarcodesReferencesStyles")]
    public XPCollection<StyleBarcodes> StyleBarcodesCollection {
        get { return GetCollection<StyleBarcodes>(nameof(StyleBarcodesCollection)); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// Nullable and never set in this class, so it stays null until other code assigns it.
    /// </summary>
    DateTime? fModifyTime;
    public DateTime? ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime?>(nameof(ModifyTime), ref fModifyTime, value); }
    }

    /// <summary>
    /// These collections load on first access and list the rows whose reference with the same
    /// association name points at this style.
    /// </summary>
    [Association("VoucherGeneratorsReferencesStyles")]
    public XPCollection<VoucherGenerators> VoucherGeneratorsCollection {
        get { return GetCollection<VoucherGenerators>(nameof(VoucherGeneratorsCollection)); }
    }

    [Association("BuyerPlanStylesReferencesStyles")]
    public XPCollection<BuyerPlanStyles> BuyerPlanStylesCollection {
        get { return GetCollection<BuyerPlanStyles>(nameof(BuyerPlanStylesCollection)); }
    }

    [Association("ClientOrderRowsReferencesStyles")]
    public XPCollection<ClientOrderRows> ClientOrderRowsCollection {
        get { return GetCollection<ClientOrderRows>(nameof(ClientOrderRowsCollection)); }
    }

    [Association("EntranceGoodsOrderDetailsReferencesStyles")]
    public XPCollection<EntranceGoodsOrderDetails> EntranceGoodsOrderDetailsCollection {
        get { return GetCollection<EntranceGoodsOrderDetails>(nameof(EntranceGoodsOrderDetailsCollection)); }
    }

    [Association("MovementAggregatesReferencesStyles")]
    public XPCollection<MovementAggregates> MovementAggregatesCollection {
        get { return GetCollection<MovementAggregates>(nameof(MovementAggregatesCollection)); }
    }

    [Association("MovementsReferencesStyles")]
    public XPCollection<Movements> MovementsCollection {
        get { return GetCollection<Movements>(nameof(MovementsCollection)); }
    }

    [Association("StoreOrderDetailsReferencesStyles")]
    public XPCollection<StoreOrderDetails> StoreOrderDetailsCollection {
        get { return GetCollection<StoreOrderDetails>(nameof(StoreOrderDetailsCollection)); }
    }

    [Association("StoreOrderDetailsExportReferencesStyles")]
    public XPCollection<StoreOrderDetailsExport> StoreOrderDetailsExportCollection {
        get { return GetCollection<StoreOrderDetailsExport>(nameof(StoreOrderDetailsExportCollection)); }
    }
}
