/*
 * Persists one size inside a size class, with a code, a name, a price-range byte and an optional
 * display order, and lists the buyer-plan sizes that use it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Size within a size class.
/// </summary>
public class Sizes : XPLiteObject {
    public Sizes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fSizeId;
    [Key(true)]
    public int SizeId {
        get { return fSizeId; }
        set { SetPropertyValue<int>(nameof(SizeId), ref fSizeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }

    /// <summary>
    /// Plain reference with no association, so setting it stores the size class key but adds
    /// nothing to any collection on SizeClasses.
    /// </summary>
    SizeClasses fSizeClassId;
    public SizeClasses SizeClassId {
        get { return fSizeClassId; }
        set { SetPropertyValue<SizeClasses>(nameof(SizeClassId), ref fSizeClassId, value); }
    }

    string fName;
    [Size(500)]
    public string Name {
        get { return fName; }
        set { SetPropertyValue<string>(nameof(Name), ref fName, value); }
    }

    /// <summary>
    /// A byte holds only 0 to 255, so no larger value can be stored here.
    /// </summary>
    byte fSizeRangePrice;
    public byte SizeRangePrice {
        get { return fSizeRangePrice; }
        set { SetPropertyValue<byte>(nameof(SizeRangePrice), ref fSizeRangePrice, value); }
    }

    /// <summary>
    /// Nullable, and null when no order has been set.
    /// </summary>
    int? fSizeOrder;
    public int? SizeOrder {
        get { return fSizeOrder; }
        set { SetPropertyValue<int?>(nameof(SizeOrder), ref fSizeOrder, value); }
    }

    /// <summary>
    /// Loaded lazily from the rows whose reference with this association name points at this size.
    /// </summary>
    [Association("BuyerPlanSizesReferencesSizes")]
    public XPCollection<BuyerPlanSizes> BuyerPlanSizesCollection {
        get { return GetCollection<BuyerPlanSizes>(nameof(BuyerPlanSizesCollection)); }
    }
}
