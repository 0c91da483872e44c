/*
 * Configures a loyalty card type for a company and a store brand. It covers how spending earns
 * points, point caps per transaction and per season, the date window for points, the treatment of
 * discounted items, a card discount, a redemption type, and an optional voucher generator and
 * value. Cards and promotions refer to a type through FidelityCardsCollection and
 * PromotionsCollection. The class only stores these settings; any points arithmetic is done by the
 * code that reads them, and ToString returns Name for display.
 */
using DevExpress.Xpo;
using System;
using System.Drawing;

namespace ZalleVel.MELRATRA
{
    public class FidelityCardTypes : XPLiteObject
    {
        int fFidelityCardTypeId;
        [Key(true)]
        public int FidelityCardTypeId
        {
            get { return fFidelityCardTypeId; }
            set { SetPropertyValue("FidelityCardTypeId", ref fFidelityCardTypeId, value); }
        }
        string fName;
        /// <summary>
        /// Size(500) lets Name exceed XPO's default string column length.
        /// </summary>
        [Size(500)]
        public string Name
        {
            get { return fName; }
            set { SetPropertyValue("Name", ref fName, value); }
        }
        Companies fCompanyId;
        [Association("FidelityCardTypesReferencesCompanies")]
        public Companies CompanyId
        {
            get { return fCompanyId; }
            set { SetPropertyValue("CompanyId", ref fCompanyId, value); }
        }
        /// <summary>
        /// SpendAmountForPoint and Discount have no range checks here, so 0 or a negative value is
        /// saved as given.
        /// </summary>
        decimal fSpendAmountForPoint;
        public decimal SpendAmountForPoint
        {
            get { return fSpendAmountForPoint; }
            set { SetPropertyValue("SpendAmountForPoint", ref fSpendAmountForPoint, value); }
        }
        decimal fDiscount;
        public decimal Discount
        {
            get { return fDiscount; }
            set { SetPropertyValue("Discount", ref fDiscount, value); }
        }
        bool fIsEnabled;
        public bool IsEnabled
        {
            get { return fIsEnabled; }
            set { SetPropertyValue("IsEnabled", ref fIsEnabled, value); }
        }
        FidelityRedemptionTypes fFidelityRedemptionTypeId;
        [Association("FidelityCardTypesReferencesFidelityRedemptionTypes")]
        public FidelityRedemptionTypes FidelityRedemptionTypeId
        {
            get { return fFidelityRedemptionTypeId; }
            set { SetPropertyValue("FidelityRedemptionTypeId", ref fFidelityRedemptionTypeId, value); }
        }
        string fCode;
        [Size(50)]
        public string Code
        {
            get { return fCode; }
            set { SetPropertyValue("Code", ref fCode, value); }
        }
        /// <summary>
        /// IsDefault is a plain flag with no uniqueness, so nothing in this class stops several
        /// types, even of one company, from being marked default at once.
        /// </summary>
        bool fIsDefault;
        public bool IsDefault
        {
            get { return fIsDefault; }
            set { SetPropertyValue("IsDefault", ref fIsDefault, value); }
        }
        /// <summary>
        /// VoucherGeneratorId may be null, and VoucherValue is nullable, so a type can carry
        /// neither, either one, or both.
        /// </summary>
        VoucherGenerators fVoucherGeneratorId;
        [Association("FidelityCardTypesReferencesVoucherGenerators")]
        public VoucherGenerators VoucherGeneratorId
        {
            get { return fVoucherGeneratorId; }
            set { SetPropertyValue("VoucherGeneratorId", ref fVoucherGeneratorId, value); }
        }
        decimal? fVoucherValue;
        public decimal? VoucherValue
        {
            get { return fVoucherValue; }
            set { SetPropertyValue("VoucherValue", ref fVoucherValue, value); }
        }
        /// <summary>
        /// RepositoryType and Prefix are free text capped at 50 characters.
        /// </summary>
        string fRepositoryType;
        [Size(50)]
        public string RepositoryType
        {
            get { return fRepositoryType; }
            set { SetPropertyValue("RepositoryType", ref fRepositoryType, value); }
        }
        string fPrefix;
        [Size(50)]
        public string Prefix
        {
            get { return fPrefix; }
            set { SetPropertyValue("Prefix", ref fPrefix, value); }
        }
        /// <summary>
        /// Both point caps are plain ints and start at 0 on a new object. What 0 means is decided
        /// by the code that applies the caps.
        /// </summary>
        int fMaxAllowedPointsPerTransaction;
        public int MaxAllowedPointsPerTransaction
        {
            get { return fMaxAllowedPointsPerTransaction; }
            set { SetPropertyValue("MaxAllowedPointsPerTransaction", ref fMaxAllowedPointsPerTransaction, value); }
        }
        int fMaxAllowedPointsPerSeason;
        public int MaxAllowedPointsPerSeason
        {
            get { return fMaxAllowedPointsPerSeason; }
            set { SetPropertyValue("MaxAllowedPointsPerSeason", ref fMaxAllowedPointsPerSeason, value); }
        }
        /// <summary>
        /// GainPointsForDiscountedItems and DiscountedItemsPointsMultiplier are independent. The
        /// multiplier is kept even when the flag is false, and it starts at 0 on a new object.
        /// </summary>
        bool fGainPointsForDiscountedItems;
        public bool GainPointsForDiscountedItems
        {
            get { return fGainPointsForDiscountedItems; }
            set { SetPropertyValue("GainPointsForDiscountedItems", ref fGainPointsForDiscountedItems, value); }
        }
        /// <summary>
        /// PointsStartDate and PointsEndDate are non-nullable, so an unset date holds
        /// DateTime.MinValue. Nothing checks that the start comes before the end.
        /// </summary>
        DateTime fPointsStartDate;
        public DateTime PointsStartDate
        {
            get { return fPointsStartDate; }
            set { SetPropertyValue("PointsStartDate", ref fPointsStartDate, value); }
        }
        DateTime fPointsEndDate;
        public DateTime PointsEndDate
        {
            get { return fPointsEndDate; }
            set { SetPropertyValue("PointsEndDate", ref fPointsEndDate, value); }
        }
        decimal fDiscountedItemsPointsMultiplier;
        public decimal DiscountedItemsPointsMultiplier
        {
            get { return fDiscountedItemsPointsMultiplier; }
            set { SetPropertyValue("DiscountedItemsPointsMultiplier", ref fDiscountedItemsPointsMultiplier, value); }
        }
        bool fUseRegularPriceForPoints;
        public bool UseRegularPriceForPoints
        {
            get { return fUseRegularPriceForPoints; }
            set { SetPropertyValue("UseRegularPriceForPoints", ref fUseRegularPriceForPoints, value); }
        }
        StoreBrands fStoreBrandId;
        [Association("FidelityCardTypesReferencesStoreBrands")]
        public StoreBrands StoreBrandId
        {
            get { return fStoreBrandId; }
            set { SetPropertyValue("StoreBrandId", ref fStoreBrandId, value); }
        }
        /// <summary>
        /// As a nullable bool, IsVirtualCard has three states, and null is stored distinctly from
        /// false.
        /// </summary>
        bool? fIsVirtualCard;
        public bool? IsVirtualCard
        {
            get { return fIsVirtualCard; }
            set { SetPropertyValue("IsVirtualCard", ref fIsVirtualCard, value); }
        }
        bool fIsDynamicFidelityLevel;
        public bool IsDynamicFidelityLevel
        {
            get { return fIsDynamicFidelityLevel; }
            set { SetPropertyValue("IsDynamicFidelityLevel", ref fIsDynamicFidelityLevel, value); }
        }

        /// <summary>
        /// Lists the cards whose FidelityCardTypeId points at this type, through the association of
        /// the same name on FidelityCards.
        /// </summary>
        [Association("FidelityCardsReferencesFidelityCardTypes")]
        public XPCollection<FidelityCards> FidelityCardsCollection
        {
            get { return GetCollection<FidelityCards>(nameof(FidelityCardsCollection)); }
        }

        /// <summary>
        /// Holds the promotions that reference this card type, loaded on first access.
        /// </summary>
        [Association("PromotionsReferencesFidelityCardTypes")]
        public XPCollection<Promotions> PromotionsCollection
        {
            get { return GetCollection<Promotions>(nameof(PromotionsCollection)); }
        }

        public FidelityCardTypes(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        public override string ToString()
        {
            return Name;
        }
    }

}
