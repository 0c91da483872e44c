/*
 * Persistent price line that ties one PriceLists header to one product. It holds a price, an
 * integer discount, optional start and end dates, a modification time and an external code.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Price of one product in one price list, optionally limited to a date range.
/// </summary>
public class PriceListsDetails : XPLiteObject {
    public PriceListsDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPriceListDetailId;
    [Key(true)]
    public int PriceListDetailId {
        get { return fPriceListDetailId; }
        set { SetPropertyValue<int>(nameof(PriceListDetailId), ref fPriceListDetailId, value); }
    }

    /// <summary>
    /// A plain reference with no Association attribute, so PriceLists exposes no collection of
    /// these rows.
    /// </summary>
    PriceLists fPriceListId;
    public PriceLists PriceListId {
        get { return fPriceListId; }
        set { SetPropertyValue<PriceLists>(nameof(PriceListId), ref fPriceListId, value); }
    }

    Products fProductId;
    [Size(4), Association("PriceListsDetailsReferencesProducts")]
    public Products ProductId {
        get { return fProductId; }
        set { SetPropertyValue<Products>(nameof(ProductId), ref fProductId, value); }
    }

    /// <summary>
    /// decimal keeps the price exact, without binary floating-point rounding.
    /// </summary>
    decimal fPrice;
    public decimal Price {
        get { return fPrice; }
        set { SetPropertyValue<decimal>(nameof(Price), ref fPrice, value); }
    }

    /// <summary>
    /// A whole-number discount; this class does not fix its unit.
    /// </summary>
    int fDiscount;
    public int Discount {
        get { return fDiscount; }
        set { SetPropertyValue<int>(nameof(Discount), ref fDiscount, value); }
    }

    /// <summary>
    /// Either bound may be null independently of the other.
    /// </summary>
    DateTime? fStartDate;
    public DateTime? StartDate {
        get { return fStartDate; }
        set { SetPropertyValue<DateTime?>(nameof(StartDate), ref fStartDate, value); }
    }

    DateTime? fEndDate;
    public DateTime? EndDate {
        get { return fEndDate; }
        set { SetPropertyValue<DateTime?>(nameof(EndDate), ref fEndDate, value); }
    }

    /// <summary>
    /// Non-nullable, so it reads DateTime.MinValue until assigned; changing other properties does
    /// not update it.
    /// </summary>
    DateTime fModifyTime;
    public DateTime ModifyTime {
        get { return fModifyTime; }
        set { SetPropertyValue<DateTime>(nameof(ModifyTime), ref fModifyTime, value); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }
}
