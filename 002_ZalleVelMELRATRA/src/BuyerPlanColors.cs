/*
 * Maps a colour chosen for a buyer plan product: the owning product through a named association,
 * the plain Colors reference it is based on, its own code, name and supplier code, a weight ratio,
 * and the buyer plan styles that belong to it. Both ends of a named association must use the same
 * string, so renaming one breaks the pairing with BuyerPlanProducts or BuyerPlanStyles.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Colour planned for a buyer plan product.
/// </summary>
public class BuyerPlanColors : XPLiteObject {
    public BuyerPlanColors(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fBuyerPlanColorId;
    [Key(true)]
    public int BuyerPlanColorId {
        get { return fBuyerPlanColorId; }
        set { SetPropertyValue<int>(nameof(BuyerPlanColorId), ref fBuyerPlanColorId, value); }
    }

    BuyerPlanProducts fBuyerPlanProductId;
    [Association("BuyerPlanColorsReferencesBuyerPlanProducts")]
    public BuyerPlanProducts BuyerPlanProductId {
        get { return fBuyerPlanProductId; }
        set { SetPropertyValue<BuyerPlanProducts>(nameof(BuyerPlanProductId), ref fBuyerPlanProductId, value); }
    }

    /// <summary>
    /// Plain reference with no association, so Colors keeps no list of the plan colours that use
    /// it.
    /// </summary>
    Colors fColorId;
    public Colors ColorId {
        get { return fColorId; }
        set { SetPropertyValue<Colors>(nameof(ColorId), ref fColorId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    string fSupplierColorCode;
    [Size(50)]
    public string SupplierColorCode {
        get { return fSupplierColorCode; }
        set { SetPropertyValue<string>(nameof(SupplierColorCode), ref fSupplierColorCode, value); }
    }

    /// <summary>
    /// A short, so the ratio is a whole number from -32768 to 32767; no scale is applied here.
    /// </summary>
    short fWeightRatio;
    public short WeightRatio {
        get { return fWeightRatio; }
        set { SetPropertyValue<short>(nameof(WeightRatio), ref fWeightRatio, value); }
    }

    [Association("BuyerPlanStylesReferencesBuyerPlanColors")]
    public XPCollection<BuyerPlanStyles> BuyerPlanStylesCollection {
        get { return GetCollection<BuyerPlanStyles>(nameof(BuyerPlanStylesCollection)); }
    }
}
