/*
 * Stores one product row of a promotion as an XPO object keyed by a generated Guid. It belongs to
 * a promotion and can also point at a product and an event, each through a named association. It
 * holds three decimal amounts that all default to 0.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// One product row of a promotion: a promotional price, a discount fraction or a discount amount.
/// </summary>
public class PromotionDetails : XPLiteObject {
    public PromotionDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fPromotionDetailGuid;
    [Key(true)]
    public Guid PromotionDetailGuid {
        get { return fPromotionDetailGuid; }
        set { SetPropertyValue<Guid>(nameof(PromotionDetailGuid), ref fPromotionDetailGuid, value); }
    }

    /// <summary>
    /// The row joins the promotion's detail collection through this association name.
    /// </summary>
    Promotions fPromotionId;
    [Association("PromotionDetailsReferencesPromotions")]
    public Promotions PromotionId {
        get { return fPromotionId; }
        set { SetPropertyValue<Promotions>(nameof(PromotionId), ref fPromotionId, value); }
    }

    Products fProductId;
    [Size(4), Association("PromotionDetailsReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    Events fEventId;
    [Association("PromotionDetailsReferencesEvents")]
    public Events EventId {
        get { return fEventId; }
        set { SetPropertyValue<Events>(nameof(EventId), ref fEventId, value); }
    }

    /// <summary>
    /// RowNumber is a string, so sorting by it is textual: "10" comes before "2".
    /// </summary>
    string fRowNumber;
    public string RowNumber {
        get { return fRowNumber; }
        set { SetPropertyValue<string>(nameof(RowNumber), ref fRowNumber, value); }
    }

    /// <summary>
    /// Price, Discount and DiscountValue are independent columns. Nothing here makes them
    /// exclusive, so a reader must tell which one applies.
    /// </summary>
    decimal fPrice;
    public decimal Price {
        get { return fPrice; }
        set { SetPropertyValue<decimal>(nameof(Price), ref fPrice, value); }
    }

    decimal fDiscount;
    public decimal Discount {
        get { return fDiscount; }
        set { SetPropertyValue<decimal>(nameof(Discount), ref fDiscount, value); }
    }

    decimal fDiscountValue;
    public decimal DiscountValue {
        get { return fDiscountValue; }
        set { SetPropertyValue<decimal>(nameof(DiscountValue), ref fDiscountValue, value); }
    }
}
