/*
 * Maps a promotion row. The row holds identity fields, its validity dates, trigger and effect
 * values in three numbered steps, combo values, flags that shape how an effect is applied, and
 * message and voucher settings. Its references to a type, country, card type, voucher generator
 * and contact cluster use XPO associations. Each of those targets lists its promotions through a
 * collection with the same association name. Five collections on the other side give the rows that
 * point back here, including the per-store rows in PromotionStores. All values are stored as
 * assigned; no property here computes one from another or checks any combination.
 */
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using System;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// As an XPLiteObject, a promotion row has no deferred-deletion or optimistic-lock columns, so
    /// a delete removes it at commit.
    /// </summary>
    public class Promotions : XPLiteObject
    {
        public Promotions(Session session) : base(session)
        {
        }

        /// <summary>
        /// Runs only for newly created promotions. With nothing set here, nullable fields start as
        /// null, bools as false, numbers as 0 and dates as DateTime.MinValue.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        int fPromotionId;
        /// <summary>
        /// Key without auto-generation means the caller must assign PromotionId before commit. If
        /// two new promotions both keep the default 0, the second commit collides on the key.
        /// </summary>
        [Key]
        public int PromotionId
        {
            get
            {
                return fPromotionId;
            }
            set
            {
                SetPropertyValue<int>("PromotionId", ref fPromotionId, value);
            }
        }

        /// <summary>
        /// ExternalPromotionCode is limited to 50 characters and has no index. Unlike Code,
        /// duplicate values are allowed.
        /// </summary>
        string fExternalPromotionCode;
        [Size(50)]
        public string ExternalPromotionCode
        {
            get
            {
                return fExternalPromotionCode;
            }
            set
            {
                SetPropertyValue<string>("ExternalPromotionCode", ref fExternalPromotionCode, value);
            }
        }

        string fName;
        [Size(500)]
        public string Name
        {
            get
            {
                return fName;
            }
            set
            {
                SetPropertyValue<string>("Name", ref fName, value);
            }
        }

        PromotionTypes fPromotionTypeId;
        /// <summary>
        /// Despite its name, this holds the PromotionTypes object, not an int. It pairs with
        /// PromotionTypes.PromotionsCollection through the shared association name.
        /// </summary>
        [Association(@"PromotionsReferencesPromotionTypes")]
        public PromotionTypes PromotionTypeId
        {
            get
            {
                return fPromotionTypeId;
            }
            set
            {
                SetPropertyValue<PromotionTypes>("PromotionTypeId", ref fPromotionTypeId, value);
            }
        }

        Countries fCountryId;
        /// <summary>
        /// XPO pairs this reference by association name with a collection on Countries. It may be
        /// left null.
        /// </summary>
        [Association(@"PromotionsReferencesCountries")]
        public Countries CountryId
        {
            get
            {
                return fCountryId;
            }
            set
            {
                SetPropertyValue<Countries>("CountryId", ref fCountryId, value);
            }
        }

        /// <summary>
        /// StartDate and EndDate are non-nullable and default to DateTime.MinValue. No check here
        /// orders them.
        /// </summary>
        DateTime fStartDate;
        public DateTime StartDate
        {
            get
            {
                return fStartDate;
            }
            set
            {
                SetPropertyValue<DateTime>("StartDate", ref fStartDate, value);
            }
        }

        DateTime fEndDate;
        public DateTime EndDate
        {
            get
            {
                return fEndDate;
            }
            set
            {
                SetPropertyValue<DateTime>("EndDate", ref fEndDate, value);
            }
        }

        FidelityCardTypes fCardTypeId;
        /// <summary>
        /// XPO pairs this card-type reference by association name with a collection on
        /// FidelityCardTypes. A null value leaves the promotion without a card type.
        /// </summary>
        [Association(@"PromotionsReferencesFidelityCardTypes")]
        public FidelityCardTypes CardTypeId
        {
            get
            {
                return fCardTypeId;
            }
            set
            {
                SetPropertyValue<FidelityCardTypes>("CardTypeId", ref fCardTypeId, value);
            }
        }

        /// <summary>
        /// The two NxM quantities are bytes, so each holds 0 to 255. An unchecked cast of 300
        /// stores 44, because 300 minus 256 is 44.
        /// </summary>
        byte fNxMTotalProductQty;
        public byte NxMTotalProductQty
        {
            get
            {
                return fNxMTotalProductQty;
            }
            set
            {
                SetPropertyValue<byte>("NxMTotalProductQty", ref fNxMTotalProductQty, value);
            }
        }

        byte fNxMPromoProductQty;
        public byte NxMPromoProductQty
        {
            get
            {
                return fNxMPromoProductQty;
            }
            set
            {
                SetPropertyValue<byte>("NxMPromoProductQty", ref fNxMPromoProductQty, value);
            }
        }

        /// <summary>
        /// ComboPrice and ComboDiscountValue are nullable, so an unset value (null) stays distinct
        /// from an explicit 0.
        /// </summary>
        decimal? fComboPrice;
        public decimal? ComboPrice
        {
            get
            {
                return fComboPrice;
            }
            set
            {
                SetPropertyValue<decimal?>("ComboPrice", ref fComboPrice, value);
            }
        }

        decimal? fComboDiscountValue;
        public decimal? ComboDiscountValue
        {
            get
            {
                return fComboDiscountValue;
            }
            set
            {
                SetPropertyValue<decimal?>("ComboDiscountValue", ref fComboDiscountValue, value);
            }
        }

        /// <summary>
        /// EffectCategory, like InputType, is a 10-character column, so longer values do not fit.
        /// </summary>
        string fEffectCategory;
        [Size(10)]
        public string EffectCategory
        {
            get
            {
                return fEffectCategory;
            }
            set
            {
                SetPropertyValue<string>("EffectCategory", ref fEffectCategory, value);
            }
        }

        /// <summary>
        /// Trigger and effect values come in three numbered pairs, each nullable. Nothing here
        /// requires the steps to rise in order or both halves of a pair to be set together.
        /// </summary>
        decimal? fTriggerValueStep1;
        public decimal? TriggerValueStep1
        {
            get
            {
                return fTriggerValueStep1;
            }
            set
            {
                SetPropertyValue<decimal?>("TriggerValueStep1", ref fTriggerValueStep1, value);
            }
        }

        decimal? fEffectValueStep1;
        public decimal? EffectValueStep1
        {
            get
            {
                return fEffectValueStep1;
            }
            set
            {
                SetPropertyValue<decimal?>("EffectValueStep1", ref fEffectValueStep1, value);
            }
        }

        decimal? fTriggerValueStep2;
        public decimal? TriggerValueStep2
        {
            get
            {
                return fTriggerValueStep2;
            }
            set
            {
                SetPropertyValue<decimal?>("TriggerValueStep2", ref fTriggerValueStep2, value);
            }
        }

        decimal? fEffectValueStep2;
        public decimal? EffectValueStep2
        {
            get
            {
                return fEffectValueStep2;
            }
            set
            {
                SetPropertyValue<decimal?>("EffectValueStep2", ref fEffectValueStep2, value);
            }
        }

        decimal? fTriggerValueStep3;
        public decimal? TriggerValueStep3
        {
            get
            {
                return fTriggerValueStep3;
            }
            set
            {
                SetPropertyValue<decimal?>("TriggerValueStep3", ref fTriggerValueStep3, value);
            }
        }

        decimal? fEffectValueStep3;
        public decimal? EffectValueStep3
        {
            get
            {
                return fEffectValueStep3;
            }
            set
            {
                SetPropertyValue<decimal?>("EffectValueStep3", ref fEffectValueStep3, value);
            }
        }

        /// <summary>
        /// Unlike TriggerVoucherGeneratorId, this is a plain nullable int rather than an
        /// association. It gives no navigation to a voucher generator, and no link checks that the
        /// id exists.
        /// </summary>
        int? fEffectVoucherGeneratorId;
        public int? EffectVoucherGeneratorId
        {
            get
            {
                return fEffectVoucherGeneratorId;
            }
            set
            {
                SetPropertyValue<int?>("EffectVoucherGeneratorId", ref fEffectVoucherGeneratorId, value);
            }
        }

        /// <summary>
        /// Nullable bool with three states: true, false, or null when never set.
        /// </summary>
        bool? fContainsAllProducts;
        public bool? ContainsAllProducts
        {
            get
            {
                return fContainsAllProducts;
            }
            set
            {
                SetPropertyValue<bool?>("ContainsAllProducts", ref fContainsAllProducts, value);
            }
        }


        /// <summary>
        /// IsExclusive is non-nullable, so a new promotion is non-exclusive until a caller sets it.
        /// </summary>
        bool fIsExclusive;
        public bool IsExclusive
        {
            get
            {
                return fIsExclusive;
            }
            set
            {
                SetPropertyValue<bool>("IsExclusive", ref fIsExclusive, value);
            }
        }



        /// <summary>
        /// PriorityIndex is nullable. No ordering among promotions is applied or enforced by this
        /// class.
        /// </summary>
        int? fPriorityIndex;
        public int? PriorityIndex
        {
            get
            {
                return fPriorityIndex;
            }
            set
            {
                SetPropertyValue<int?>("PriorityIndex", ref fPriorityIndex, value);
            }
        }

        /// <summary>
        /// TriggerVoucherCode has no Size attribute, so XPO maps it to its default string length of
        /// 100 characters, as it does ColorName and EffectApplicationOrder.
        /// </summary>
        string fTriggerVoucherCode;
        public string TriggerVoucherCode
        {
            get
            {
                return fTriggerVoucherCode;
            }
            set
            {
                SetPropertyValue<string>("TriggerVoucherCode", ref fTriggerVoucherCode, value);
            }
        }
        string fColorName;
        public string ColorName
        {
            get
            {
                return fColorName;
            }
            set
            {
                SetPropertyValue<string>("ColorName", ref fColorName, value);
            }
        }


        /// <summary>
        /// Nullable, so null means no trigger quantity was given, which differs from 0.
        /// </summary>
        int? fTriggerQuantity;
        public int? TriggerQuantity
        {
            get
            {
                return fTriggerQuantity;
            }
            set
            {
                SetPropertyValue<int?>("TriggerQuantity", ref fTriggerQuantity, value);
            }
        }

        /// <summary>
        /// Nullable bool, so null stays distinct from an explicit false.
        /// </summary>
        bool? fApplyEffectMultipleTimes;
        public bool? ApplyEffectMultipleTimes
        {
            get
            {
                return fApplyEffectMultipleTimes;
            }
            set
            {
                SetPropertyValue<bool?>("ApplyEffectMultipleTimes", ref fApplyEffectMultipleTimes, value);
            }
        }


        /// <summary>
        /// NextReceiptMinValue is nullable, so null means no minimum was set.
        /// </summary>
        decimal? fNextReceiptMinValue;
        public decimal? NextReceiptMinValue
        {
            get
            {
                return fNextReceiptMinValue;
            }
            set
            {
                SetPropertyValue<decimal?>("NextReceiptMinValue", ref fNextReceiptMinValue, value);
            }
        }


        string fPromoMessage;
        /// <summary>
        /// SizeAttribute.Unlimited maps PromoMessage to an unbounded text column instead of a
        /// fixed-length one.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        public string PromoMessage
        {
            get
            {
                return fPromoMessage;
            }
            set
            {
                SetPropertyValue<string>("PromoMessage", ref fPromoMessage, value);
            }
        }

        string fInputType;
        [Size(10)]
        public string InputType
        {
            get
            {
                return fInputType;
            }
            set
            {
                SetPropertyValue<string>("InputType", ref fInputType, value);
            }
        }

        /// <summary>
        /// Frequency is nullable. Its unit is not defined here.
        /// </summary>
        int? fFrequency;
        public int? Frequency
        {
            get
            {
                return fFrequency;
            }
            set
            {
                SetPropertyValue<int?>("Frequency", ref fFrequency, value);
            }
        }

        /// <summary>
        /// LastUpdateTime is not set automatically on save. A caller must assign it, or it keeps
        /// DateTime.MinValue.
        /// </summary>
        DateTime fLastUpdateTime;
        public DateTime LastUpdateTime
        {
            get
            {
                return fLastUpdateTime;
            }
            set
            {
                SetPropertyValue<DateTime>("LastUpdateTime", ref fLastUpdateTime, value);
            }
        }

        VoucherGenerators fTriggerVoucherGeneratorId;
        /// <summary>
        /// XPO pairs this reference by association name with a collection on VoucherGenerators, so
        /// it holds the generator object itself.
        /// </summary>
        [Association(@"PromotionsReferencesVoucherGenerators")]
        public VoucherGenerators TriggerVoucherGeneratorId
        {
            get
            {
                return fTriggerVoucherGeneratorId;
            }
            set
            {
                SetPropertyValue<VoucherGenerators>("TriggerVoucherGeneratorId", ref fTriggerVoucherGeneratorId, value);
            }
        }

        /// <summary>
        /// IssueVoucherForTotalDiscountValue is non-nullable and false for a new promotion.
        /// </summary>
        bool fIssueVoucherForTotalDiscountValue;
        public bool IssueVoucherForTotalDiscountValue
        {
            get
            {
                return fIssueVoucherForTotalDiscountValue;
            }
            set
            {
                SetPropertyValue<bool>("IssueVoucherForTotalDiscountValue", ref fIssueVoucherForTotalDiscountValue, value);
            }
        }

        /// <summary>
        /// ComboFidelityPoints is nullable, so an unset value (null) stays distinct from 0 points.
        /// </summary>
        int? fComboFidelityPoints;
        public int? ComboFidelityPoints
        {
            get
            {
                return fComboFidelityPoints;
            }
            set
            {
                SetPropertyValue<int?>("ComboFidelityPoints", ref fComboFidelityPoints, value);
            }
        }

        string fPromotionLevel;
        /// <summary>
        /// PromotionLevel is a 3-character column.
        /// </summary>
        [Size(3)]
        public string PromotionLevel
        {
            get
            {
                return fPromotionLevel;
            }
            set
            {
                SetPropertyValue<string>("PromotionLevel", ref fPromotionLevel, value);
            }
        }


        string fCode;
        /// <summary>
        /// The unique index iCode_Promotions rejects a second promotion with the same Code. The
        /// failure shows up when the database write is committed, not when the property is
        /// assigned.
        /// </summary>
        [Indexed(Name = @"iCode_Promotions", Unique = true)]
        [Size(50)]
        public string Code
        {
            get
            {
                return fCode;
            }
            set
            {
                SetPropertyValue<string>("Code", ref fCode, value);
            }
        }


        string fContactRequiredFields;
        /// <summary>
        /// ContactRequiredFields is stored as a single string of up to 1000 characters. No code
        /// here splits or validates it.
        /// </summary>
        [Size(1000)]
        public string ContactRequiredFields
        {
            get
            {
                return fContactRequiredFields;
            }
            set
            {
                SetPropertyValue<string>("ContactRequiredFields", ref fContactRequiredFields, value);
            }
        }

        /// <summary>
        /// PromotionGuid is neither the key nor generated. It stays Guid.Empty unless assigned.
        /// </summary>
        Guid fPromotionGuid;
        public Guid PromotionGuid
        {
            get
            {
                return fPromotionGuid;
            }
            set
            {
                SetPropertyValue<Guid>("PromotionGuid", ref fPromotionGuid, value);
            }
        }



        ContactClusters fContactClusterId;
        /// <summary>
        /// XPO pairs this reference by association name with a collection on ContactClusters. It
        /// may be null.
        /// </summary>
        [Association(@"PromotionsReferencesContactClusters")]
        public ContactClusters ContactClusterId
        {
            get
            {
                return fContactClusterId;
            }
            set
            {
                SetPropertyValue<ContactClusters>("ContactClusterId", ref fContactClusterId, value);
            }
        }

        /// <summary>
        /// MaxEffectQuantity is non-nullable, so a new promotion holds 0 until set.
        /// </summary>
        int fMaxEffectQuantity;
        public int MaxEffectQuantity
        {
            get
            {
                return fMaxEffectQuantity;
            }
            set
            {
                SetPropertyValue<int>("MaxEffectQuantity", ref fMaxEffectQuantity, value);
            }
        }


        string fEffectApplicationOrder;
        public string EffectApplicationOrder
        {
            get
            {
                return fEffectApplicationOrder;
            }
            set
            {
                SetPropertyValue<string>("EffectApplicationOrder", ref fEffectApplicationOrder, value);
            }
        }




        /// <summary>
        /// Each collection below is loaded on first access and pairs by association name with a
        /// reference property on the child class. Adding a child through the collection sets that
        /// child's reference to this promotion.
        /// </summary>
        [Association(@"MovementsReferencesPromotions")]
        public XPCollection<Movements> MovementsCollection
        {
            get
            {
                return GetCollection<Movements>("MovementsCollection");
            }
        }

        [Association(@"PromotionDetailsReferencesPromotions")]
        public XPCollection<PromotionDetails> PromotionDetailsCollection
        {
            get
            {
                return GetCollection<PromotionDetails>("PromotionDetailsCollection");
            }
        }

        /// <summary>
        /// This collection pairs with PromotionStores.PromotionId and lists the per-store rows of
        /// this promotion.
        /// </summary>
        [Association(@"PromotionStoresReferencesPromotions")]
        public XPCollection<PromotionStores> PromotionStoresCollection
        {
            get
            {
                return GetCollection<PromotionStores>("PromotionStoresCollection");
            }
        }

        [Association(@"VouchersReferencesPromotions")]
        public XPCollection<Vouchers> VouchersCollection
        {
            get
            {
                return GetCollection<Vouchers>("VouchersCollection");
            }
        }

        [Association(@"MovementDiscountsReferencesPromotions")]
        public XPCollection<MovementDiscounts> MovementDiscountsCollection
        {
            get
            {
                return GetCollection<MovementDiscounts>("MovementDiscountsCollection");
            }
        }
    }

}
