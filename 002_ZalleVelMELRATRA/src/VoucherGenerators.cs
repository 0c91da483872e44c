/*
 * Maps a voucher template through XPO: identifying code and name, type and redemption settings as
 * free strings, a code prefix, an enabled flag, and validity as an optional day count and an
 * optional start date. It references a Styles, a PosPaymentTypes and a DiscountCauses object, and
 * it lists the FidelityCardTypes and Promotions rows that point at it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Template from which vouchers are issued.
/// </summary>
public class VoucherGenerators : XPLiteObject {
    public VoucherGenerators(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fVoucherGeneratorId;
    [Key(true)]
    public int VoucherGeneratorId {
        get { return fVoucherGeneratorId; }
        set { SetPropertyValue<int>(nameof(VoucherGeneratorId), ref fVoucherGeneratorId, value); }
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

    string fCategoryCode;
    [Size(50)]
    public string CategoryCode {
        get { return fCategoryCode; }
        set { SetPropertyValue<string>(nameof(CategoryCode), ref fCategoryCode, value); }
    }

    /// <summary>
    /// VoucherType, RedemptionType and Prefix have no Size attribute, so their columns take XPO's
    /// default string length rather than 50 or 500.
    /// </summary>
    string fVoucherType;
    public string VoucherType {
        get { return fVoucherType; }
        set { SetPropertyValue<string>(nameof(VoucherType), ref fVoucherType, value); }
    }

    string fRedemptionType;
    public string RedemptionType {
        get { return fRedemptionType; }
        set { SetPropertyValue<string>(nameof(RedemptionType), ref fRedemptionType, value); }
    }

    string fPrefix;
    public string Prefix {
        get { return fPrefix; }
        set { SetPropertyValue<string>(nameof(Prefix), ref fPrefix, value); }
    }

    /// <summary>
    /// A bool field starts as false, so a generator created in code stays disabled until IsEnabled
    /// is set.
    /// </summary>
    bool fIsEnabled;
    public bool IsEnabled {
        get { return fIsEnabled; }
        set { SetPropertyValue<bool>(nameof(IsEnabled), ref fIsEnabled, value); }
    }

    /// <summary>
    /// Nullable, so null is stored as a database null, distinct from zero days.
    /// </summary>
    int? fValidityDays;
    public int? ValidityDays {
        get { return fValidityDays; }
        set { SetPropertyValue<int?>(nameof(ValidityDays), ref fValidityDays, value); }
    }

    DateTime? fValidityStartDate;
    public DateTime? ValidityStartDate {
        get { return fValidityStartDate; }
        set { SetPropertyValue<DateTime?>(nameof(ValidityStartDate), ref fValidityStartDate, value); }
    }

    Styles fStyleId;
    [Association("VoucherGeneratorsReferencesStyles")]
    public Styles StyleId {
        get { return fStyleId; }
        set { SetPropertyValue<Styles>(nameof(StyleId), ref fStyleId, value); }
    }

    /// <summary>
    /// Unlike StyleId and DiscountCauseId, this reference has no Association attribute, so XPO
    /// keeps no inverse collection paired with it.
    /// </summary>
    PosPaymentTypes fPosPaymentTypeId;
    public PosPaymentTypes PosPaymentTypeId {
        get { return fPosPaymentTypeId; }
        set { SetPropertyValue<PosPaymentTypes>(nameof(PosPaymentTypeId), ref fPosPaymentTypeId, value); }
    }

    DiscountCauses fDiscountCauseId;
    [Association("VoucherGeneratorsReferencesDiscountCauses")]
    public DiscountCauses DiscountCauseId {
        get { return fDiscountCauseId; }
        set { SetPropertyValue<DiscountCauses>(nameof(DiscountCauseId), ref fDiscountCauseId, value); }
    }

    /// <summary>
    /// Here this class is the referenced side: FidelityCardTypes rows hold the reference, and this
    /// collection gathers them.
    /// </summary>
    [Association("FidelityCardTypesReferencesVoucherGenerators")]
    public XPCollection<FidelityCardTypes> FidelityCardTypesCollection {
        get { return GetCollection<FidelityCardTypes>(nameof(FidelityCardTypesCollection)); }
    }

    [Association("PromotionsReferencesVoucherGenerators")]
    public XPCollection<Promotions> PromotionsCollection {
        get { return GetCollection<Promotions>(nameof(PromotionsCollection)); }
    }
}
