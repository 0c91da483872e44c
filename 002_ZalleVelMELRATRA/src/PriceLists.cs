/*
 * Persistent price list header with a generated key, code, name, type, creation time, currency,
 * VAT flag, external code, size range price and an optional priority. It also has a collection of
 * the delivery documents that use the list.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Price list header (sales, purchase, B2C); its prices are the PriceListsDetails rows.
/// </summary>
public class PriceLists : XPLiteObject {
    public PriceLists(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fPriceListId;
    [Key(true)]
    public int PriceListId {
        get { return fPriceListId; }
        set { SetPropertyValue<int>(nameof(PriceListId), ref fPriceListId, value); }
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

    /// <summary>
    /// Has no Size attribute, so this string gets the XPO default column length rather than 50 or
    /// 500.
    /// </summary>
    string fPriceListType;
    public string PriceListType {
        get { return fPriceListType; }
        set { SetPropertyValue<string>(nameof(PriceListType), ref fPriceListType, value); }
    }

    /// <summary>
    /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
    /// </summary>
    DateTime fCreateTime;
    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    Currencies fCurrencyId;
    /// <summary>
    /// Size(3) applies to the column holding the currency reference.
    /// </summary>
    [Size(3)]
    public Currencies CurrencyId {
        get { return fCurrencyId; }
        set { SetPropertyValue<Currencies>(nameof(CurrencyId), ref fCurrencyId, value); }
    }

    /// <summary>
    /// A plain bool that is false on a new object until it is set.
    /// </summary>
    bool fIsVatIncluded;
    public bool IsVatIncluded {
        get { return fIsVatIncluded; }
        set { SetPropertyValue<bool>(nameof(IsVatIncluded), ref fIsVatIncluded, value); }
    }

    string fExternalCode;
    [Size(50)]
    public string ExternalCode {
        get { return fExternalCode; }
        set { SetPropertyValue<string>(nameof(ExternalCode), ref fExternalCode, value); }
    }

    int fSizeRangePrice;
    public int SizeRangePrice {
        get { return fSizeRangePrice; }
        set { SetPropertyValue<int>(nameof(SizeRangePrice), ref fSizeRangePrice, value); }
    }

    /// <summary>
    /// Nullable, so a list can carry no priority at all; null and 0 are distinct stored values.
    /// </summary>
    int? fPriority;
    public int? Priority {
        get { return fPriority; }
        set { SetPropertyValue<int?>(nameof(Priority), ref fPriority, value); }
    }

    /// <summary>
    /// Loaded lazily from the DeliveryDocuments rows whose reference matches this list under the
    /// same association name.
    /// </summary>
    [Association("DeliveryDocumentsReferencesPriceLists")]
    public XPCollection<DeliveryDocuments> DeliveryDocumentsCollection {
        get { return GetCollection<DeliveryDocuments>(nameof(DeliveryDocumentsCollection)); }
    }
}
