/*
 * Persistent size row of a buyer plan product. It links that product to a Sizes record with a
 * weight ratio, and lists the plan style rows that reference it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

public class BuyerPlanSizes : XPLiteObject, IWeight {
    public BuyerPlanSizes(Session session) : base(session) {
    }

    private int fBuyerPlanSizeId;
    [Key(true)]
    public int BuyerPlanSizeId {
        get => fBuyerPlanSizeId;
        set => SetPropertyValue(nameof(BuyerPlanSizeId), ref fBuyerPlanSizeId, value);
    }

    private BuyerPlanProducts fBuyerPlanProductId;
    [Association("BuyerPlanSizesReferencesBuyerPlanProducts")]
    public BuyerPlanProducts BuyerPlanProductId {
        get => fBuyerPlanProductId;
        set => SetPropertyValue(nameof(BuyerPlanProductId), ref fBuyerPlanProductId, value);
    }

    private Sizes fSizeId;
    [Association("BuyerPlanSizesReferencesSizes")]
    public Sizes SizeId {
        get => fSizeId;
        set => SetPropertyValue(nameof(SizeId), ref fSizeId, value);
    }


    private short fWeightRatio;
    public short WeightRatio {
        get => fWeightRatio;
        set => SetPropertyValue(nameof(WeightRatio), ref fWeightRatio, value);
    }


    /// <summary>
    /// Not stored, so it is zero on every new or loaded instance. Code that needs it must set it
    /// after loading, because nothing here derives it from WeightRatio.
    /// </summary>
    [NonPersistent]
    public decimal WeightPercentage { get; set; }


    [Association("BuyerPlanStylesReferencesBuyerPlanSizes")]
    public XPCollection<BuyerPlanStyles> BuyerPlanStylesCollection {
        get { return GetCollection<BuyerPlanStyles>(nameof(BuyerPlanStylesCollection)); }
    }
}
