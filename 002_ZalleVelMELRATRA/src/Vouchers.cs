/*
 * Maps an issued voucher through XPO, keyed by its code string rather than a generated number. It
 * records the generator and promotion it came from, where and by whom it was created, the contact
 * and currency, a discount given as both a value and a percentage, and the creation, activation,
 * validity start, expiry and disable times. Only PromotionId and the ClientOrders collection take
 * part in named associations, and the other references are one-way.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Voucher issued to a customer, identified by its code.
/// </summary>
public class Vouchers : XPLiteObject {
    public Vouchers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    string fVoucherCode;
    /// <summary>
    /// Key without true means the key is not generated: VoucherCode must be assigned before the
    /// object is saved, and two vouchers with the same code collide on the primary key.
    /// </summary>
    [Key, Size(50)]
    public string VoucherCode {
        get { return fVoucherCode; }
        set { SetPropertyValue<string>(nameof(VoucherCode), ref fVoucherCode, value); }
    }

    int fVoucherNumber;
    public int VoucherNumber {
        get { return fVoucherNumber; }
        set { SetPropertyValue<int>(nameof(VoucherNumber), ref fVoucherNumber, value); }
    }

    VoucherGenerators fVoucherGeneratorId;
    public VoucherGenerators VoucherGeneratorId {
        get { return fVoucherGeneratorId; }
        set { SetPropertyValue<VoucherGenerators>(nameof(VoucherGeneratorId), ref fVoucherGeneratorId, value); }
    }

    Promotions fPromotionId;
    [Association("VouchersReferencesPromotions")]
    public Promotions PromotionId {
        get { return fPromotionId; }
        set { SetPropertyValue<Promotions>(nameof(PromotionId), ref fPromotionId, value); }
    }

    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    int fCashRegister;
    public int CashRegister {
        get { return fCashRegister; }
        set { SetPropertyValue<int>(nameof(CashRegister), ref fCashRegister, value); }
    }

    /// <summary>
    /// A raw Guid rather than a Contacts reference, so no Contacts object is loaded or linked
    /// through it.
    /// </summary>
    Guid? fContactId;
    public Guid? ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Guid?>(nameof(ContactId), ref fContactId, value); }
    }

    Currencies fCurrencyId;
    public Currencies CurrencyId {
        get { return fCurrencyId; }
        set { SetPropertyValue<Currencies>(nameof(CurrencyId), ref fCurrencyId, value); }
    }

    /// <summary>
    /// Both discount fields default to 0, and this class does not decide which of the two applies.
    /// </summary>
    decimal fDiscountValue;
    public decimal DiscountValue {
        get { return fDiscountValue; }
        set { SetPropertyValue<decimal>(nameof(DiscountValue), ref fDiscountValue, value); }
    }

    decimal fDiscountPercentage;
    public decimal DiscountPercentage {
        get { return fDiscountPercentage; }
        set { SetPropertyValue<decimal>(nameof(DiscountPercentage), ref fDiscountPercentage, value); }
    }

    SecuritySystemUser fCreateUserId;
    public SecuritySystemUser CreateUserId {
        get { return fCreateUserId; }
        set { SetPropertyValue<SecuritySystemUser>(nameof(CreateUserId), ref fCreateUserId, value); }
    }

    DateTime fCreateTime;
    public DateTime CreateTime {
        get { return fCreateTime; }
        set { SetPropertyValue<DateTime>(nameof(CreateTime), ref fCreateTime, value); }
    }

    /// <summary>
    /// ActivationTime, ExpireDate and DisableTime may be null, while CreateTime and
    /// ValidityStartDate are non-nullable and default to DateTime.MinValue when never set.
    /// </summary>
    DateTime? fActivationTime;
    public DateTime? ActivationTime {
        get { return fActivationTime; }
        set { SetPropertyValue<DateTime?>(nameof(ActivationTime), ref fActivationTime, value); }
    }

    DateTime fValidityStartDate;
    public DateTime ValidityStartDate {
        get { return fValidityStartDate; }
        set { SetPropertyValue<DateTime>(nameof(ValidityStartDate), ref fValidityStartDate, value); }
    }

    DateTime? fExpireDate;
    public DateTime? ExpireDate {
        get { return fExpireDate; }
        set { SetPropertyValue<DateTime?>(nameof(ExpireDate), ref fExpireDate, value); }
    }

    DateTime? fDisableTime;
    public DateTime? DisableTime {
        get { return fDisableTime; }
        set { SetPropertyValue<DateTime?>(nameof(DisableTime), ref fDisableTime, value); }
    }

    /// <summary>
    /// Lists the ClientOrders rows whose reference uses this association name.
    /// </summary>
    [Association("ClientOrdersReferencesVouchers")]
    public XPCollection<ClientOrders> ClientOrdersCollection {
        get { return GetCollection<ClientOrders>(nameof(ClientOrdersCollection)); }
    }
}
