/*
 * Persistent style row of a buyer plan product. It ties the product to one plan size, one plan
 * color and the concrete Styles record, and carries a barcode. Its details hold quantities per
 * plan store row. BuyerPlans walks from product to style row to detail to build order style lines
 * and reorder points, and copies StyleId into both.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

public class BuyerPlanStyles : XPLiteObject {
    public BuyerPlanStyles(Session session) : base(session) {
    }

    private int fBuyerPlanStyleId;
    [Key(true)]
    public int BuyerPlanStyleId {
        get => fBuyerPlanStyleId;
        set => SetPropertyValue(nameof(BuyerPlanStyleId), ref fBuyerPlanStyleId, value);
    }

    private BuyerPlanProducts fBuyerPlanProductId;
    [Association("BuyerPlanStylesReferencesBuyerPlanProducts")]
    public BuyerPlanProducts BuyerPlanProductId {
        get => fBuyerPlanProductId;
        set => SetPropertyValue(nameof(BuyerPlanProductId), ref fBuyerPlanProductId, value);
    }

    private BuyerPlanSizes fBuyerPlanSizeId;
    [Association("BuyerPlanStylesReferencesBuyerPlanSizes")]
    public BuyerPlanSizes BuyerPlanSizeId {
        get => fBuyerPlanSizeId;
        set => SetPropertyValue(nameof(BuyerPlanSizeId), ref fBuyerPlanSizeId, value);
    }

    private BuyerPlanColors fBuyerPlanColorId;
    [Association("BuyerPlanStylesReferencesBuyerPlanColors")]
    public BuyerPlanColors BuyerPlanColorId {
        get => fBuyerPlanColorId;
        set => SetPropertyValue(nameof(BuyerPlanColorId), ref fBuyerPlanColorId, value);
    }

    /// <summary>
    /// Stored as a bare int with no association, so no related object is loaded or checked through
    /// it.
    /// </summary>
    private int fBuyerPlanAttributeId;
    public int BuyerPlanAttributeId {
        get => fBuyerPlanAttributeId;
        set => SetPropertyValue(nameof(BuyerPlanAttributeId), ref fBuyerPlanAttributeId, value);
    }

    private Styles fStyleId;
    [Association("BuyerPlanStylesReferencesStyles")]
    public Styles StyleId {
        get => fStyleId;
        set => SetPropertyValue(nameof(StyleId), ref fStyleId, value);
    }

    /// <summary>
    /// Has no Size attribute, so XPO's default string column length applies.
    /// </summary>
    private string fBarcode;
    public string Barcode {
        get => fBarcode;
        set => SetPropertyValue(nameof(Barcode), ref fBarcode, value);
    }


    [Association("BuyerPlanDetailsReferencesBuyerPlanStyles")]
    public XPCollection<BuyerPlanDetails> BuyerPlanDetailsCollection {
        get { return GetCollection<BuyerPlanDetails>(nameof(BuyerPlanDetailsCollection)); }
    }

}
