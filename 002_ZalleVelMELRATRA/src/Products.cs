/*
 * Maps the product master record to an XPO persistent class keyed by a four-character ProductId.
 * It has indexed Code and Name columns, many flags and nullable measurements, references to lookup
 * objects and one-to-many collections of dependent records. Persistent setters go through
 * SetPropertyValue and collections through GetCollection, so XPO tracks changes and loads related
 * rows on demand. Two computed, non-persistent prices sit on top: B2CPrice and ACQPrice each look
 * up this product's PriceListsDetails row in a price list held in a static property shared by
 * every Products instance. Callers must assign B2CPriceList before reading B2CPrice, which
 * otherwise throws, while ACQPrice falls back to 0.
 */
using DevExpress.Xpo;
using System;
using ZalleVel.MELRATRADataModelCode;
using DevExpress.Data.Filtering;

namespace ZalleVel.MELRATRA;

/// <summary>
/// XPLiteObject gives XPO mapping without the optimistic-locking and deferred-deletion service
/// columns that XPObject adds, so deleting a product removes its row outright.
/// </summary>
public class Products : XPLiteObject
{
    /// <summary>
    /// Backing field for the string primary key. It is limited to four characters by the Size
    /// attribute on ProductId.
    /// </summary>
    private string fProductId;
    private string fCode;
    private string fName;
    private string fEnglishName;
    private string fLabelName;
    private string fDescription;
    /// <summary>
    /// Although the names end in Id, these fields hold whole referenced objects; XPO stores the
    /// referenced object's key in the column and loads the object when read.
    /// </summary>
    private ProductTypes fProductTypeId;
    private ProducerLines fProducerLineId;
    private ProductSubfamilies fProductSubfamilyId;
    private Seasons fSeasonId;
    private Vats fVatId;
    private SizeClasses fSizeClassId;
    private Linkages fLinkageId;
    private UnitsOfMeasure fUnitOfMeasureId;
    private ProductGroups fProductGroupId;
    private Materials fMaterialId;
    private Themes fThemeId;
    private Events fEventId;
    private Seasonalities fSeasonalityId;
    /// <summary>
    /// Nullable floats let weight and volume stay null when unknown, which is different from a
    /// measured zero.
    /// </summary>
    private System.Nullable<float> fWeightInGrams;
    private System.Nullable<float> fVolumeInCm3;
    private Compositions fCompositionId;
    private OriginCountries fOriginCountryId;
    private CustomsCodes fCustomsCodeId;
    private bool fIsReorderable;
    private System.Nullable<decimal> fMinReorderQty;
    private bool fIsReplenishable;
    private bool fIsSensitive;
    private bool fIsNickelFree;
    /// <summary>
    /// CreateTime and ModifyTime are non-nullable, so a new object that never gets them assigned
    /// holds DateTime.MinValue.
    /// </summary>
    private System.DateTime fCreateTime;
    private System.DateTime fModifyTime;
    private System.Nullable<System.DateTime> fDisableTime;
    private ProductAttributes0 fAttribute0Id;
    private ProductAttributes1 fAttribute1Id;
    private ProductAttributes2 fAttribute2Id;
    private ProductAttributes3 fAttribute3Id;
    private ProductAttributes4 fAttribute4Id;
    private ProductAttributes5 fAttribute5Id;
    private ProductAttributes6 fAttribute6Id;
    private ProductAttributes7 fAttribute7Id;
    private ProductAttributes8 fAttribute8Id;
    private ProductAttributes9 fAttribute9Id;
    private decimal fStandardCost;
    private bool fIsSyncEnabled;
    private bool fHasSerialNumber;
    private bool fIsPriceChangeRequired;
    private bool fMedicalDevice;
    private bool fIsPosSaleEnabled;
    private bool fIsWorkOrderSaleEnabled;
    private bool fIsOutOfStockSaleEnabled;
    private bool fIsDiscountEnabled;
    private Companies fDefaultSupplierId;
    private bool fIsManualVoucher;
    /// <summary>
    /// Raw image bytes. The ImageIcon property maps them to an unlimited-size column, so a large
    /// picture is not truncated.
    /// </summary>
    private byte[] fImageIcon;
    private int fReorderLotSizeMultiplier;
    private int fSaleEndDays;
    private int fValidityDays;
    private bool fHasLotNumber;
    private string fCompositionExtended;
    private string fUsageInstructions;
    private System.Nullable<System.DateTime> fEnableTime;
    private string fExternalCode;
    private bool fIsEcommerceEnabled;
    private System.Nullable<bool> fIsRefundable;
    private System.Nullable<bool> fIsInventoriable;
    private bool fExcludeFromSellOutStatistics;
    private System.Nullable<int> fCreateCompanyId;
    private StoreBrands fStoreBrandId;
    /// <summary>
    /// Division and VatCodeId have no Association attribute, so XPO maps them as plain references
    /// with no matching collection on the other side.
    /// </summary>
    private Divisions fDivision;
    private VatCodes fVatCodeId;

    /// <summary>
    /// XPO requires this Session constructor for both new and loaded objects. The product belongs
    /// to that session, which is also what its collections load through.
    /// </summary>
    public Products(DevExpress.Xpo.Session session) : 
            base(session)
    {
    }

    /// <summary>
    /// XPO calls AfterConstruction only when an object is created in code, not when it is loaded
    /// from the database. Any default values for new products would go after the base call.
    /// </summary>
    public override void AfterConstruction()
    {
        base.AfterConstruction();
    }

    /// <summary>
    /// KeyAttribute without AutoGenerate means XPO does not produce the key. ProductId must be
    /// assigned a unique value of at most four characters before the object is saved.
    /// </summary>
    [DevExpress.Xpo.KeyAttribute()]
    [DevExpress.Xpo.SizeAttribute(4)]
    public string ProductId
    {
        get
        {
            return this.fProductId;
        }
        set
        {
            base.SetPropertyValue<string>("ProductId", ref this.fProductId, value);
        }
    }

    /// <summary>
    /// The named index lets lookups by Code avoid a full table scan. It does not enforce
    /// uniqueness, because Unique is not set.
    /// </summary>
    [DevExpress.Xpo.IndexedAttribute(Name="IDX_Products_Code")]
    [DevExpress.Xpo.SizeAttribute(50)]
    public string Code
    {
        get
        {
            return this.fCode;
        }
        set
        {
            base.SetPropertyValue<string>("Code", ref this.fCode, value);
        }
    }

    [DevExpress.Xpo.IndexedAttribute(Name="IDX_Products_Name")]
    [DevExpress.Xpo.SizeAttribute(500)]
    public string Name
    {
        get
        {
            return this.fName;
        }
        set
        {
            base.SetPropertyValue<string>("Name", ref this.fName, value);
        }
    }

    [DevExpress.Xpo.SizeAttribute(500)]
    public string EnglishName
    {
        get
        {
            return this.fEnglishName;
        }
        set
        {
            base.SetPropertyValue<string>("EnglishName", ref this.fEnglishName, value);
        }
    }

    [DevExpress.Xpo.SizeAttribute(500)]
    public string LabelName
    {
        get
        {
            return this.fLabelName;
        }
        set
        {
            base.SetPropertyValue<string>("LabelName", ref this.fLabelName, value);
        }
    }

    /// <summary>
    /// Size -1 is SizeAttribute.Unlimited, so Description maps to an unbounded text column instead
    /// of the default length.
    /// </summary>
    [DevExpress.Xpo.SizeAttribute(-1)]
    public string Description
    {
        get
        {
            return this.fDescription;
        }
        set
        {
            base.SetPropertyValue<string>("Description", ref this.fDescription, value);
        }
    }

    /// <summary>
    /// The association name links this reference to a collection on ProductTypes that carries the
    /// same name. XPO keeps both ends in step, so changing this property also moves the product
    /// between those collections.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductTypes")]
    public ProductTypes ProductTypeId
    {
        get
        {
            return this.fProductTypeId;
        }
        set
        {
            base.SetPropertyValue<ProductTypes>("ProductTypeId", ref this.fProductTypeId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProducerLines")]
    public ProducerLines ProducerLineId
    {
        get
        {
            return this.fProducerLineId;
        }
        set
        {
            base.SetPropertyValue<ProducerLines>("ProducerLineId", ref this.fProducerLineId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductSubfamilies")]
    public ProductSubfamilies ProductSubfamilyId
    {
        get
        {
            return this.fProductSubfamilyId;
        }
        set
        {
            base.SetPropertyValue<ProductSubfamilies>("ProductSubfamilyId", ref this.fProductSubfamilyId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesSeasons")]
    public Seasons SeasonId
    {
        get
        {
            return this.fSeasonId;
        }
        set
        {
            base.SetPropertyValue<Seasons>("SeasonId", ref this.fSeasonId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesVats")]
    public Vats VatId
    {
        get
        {
            return this.fVatId;
        }
        set
        {
            base.SetPropertyValue<Vats>("VatId", ref this.fVatId, value);
        }
    }

    /// <summary>
    /// Division, unlike most references here, has no association, so setting it only changes this
    /// product's foreign key.
    /// </summary>
    public Divisions Division
    {
        get
        {
            return this.fDivision;
        }
        set
        {
            base.SetPropertyValue<Divisions>("Division", ref this.fDivision, value);
        }
    }

    public VatCodes VatCodeId
    {
        get
        {
            return this.fVatCodeId;
        }
        set
        {
            base.SetPropertyValue<VatCodes>("VatCodeId", ref this.fVatCodeId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesSizeClasses")]
    public SizeClasses SizeClassId
    {
        get
        {
            return this.fSizeClassId;
        }
        set
        {
            base.SetPropertyValue<SizeClasses>("SizeClassId", ref this.fSizeClassId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesLinkages")]
    public Linkages LinkageId
    {
        get
        {
            return this.fLinkageId;
        }
        set
        {
            base.SetPropertyValue<Linkages>("LinkageId", ref this.fLinkageId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesUnitsOfMeasure")]
    public UnitsOfMeasure UnitOfMeasureId
    {
        get
        {
            return this.fUnitOfMeasureId;
        }
        set
        {
            base.SetPropertyValue<UnitsOfMeasure>("UnitOfMeasureId", ref this.fUnitOfMeasureId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductGroups")]
    public ProductGroups ProductGroupId
    {
        get
        {
            return this.fProductGroupId;
        }
        set
        {
            base.SetPropertyValue<ProductGroups>("ProductGroupId", ref this.fProductGroupId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesMaterials")]
    public Materials MaterialId
    {
        get
        {
            return this.fMaterialId;
        }
        set
        {
            base.SetPropertyValue<Materials>("MaterialId", ref this.fMaterialId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesThemes")]
    public Themes ThemeId
    {
        get
        {
            return this.fThemeId;
        }
        set
        {
            base.SetPropertyValue<Themes>("ThemeId", ref this.fThemeId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesEvents")]
    public Events EventId
    {
        get
        {
            return this.fEventId;
        }
        set
        {
            base.SetPropertyValue<Events>("EventId", ref this.fEventId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesSeasonalities")]
    public Seasonalities SeasonalityId
    {
        get
        {
            return this.fSeasonalityId;
        }
        set
        {
            base.SetPropertyValue<Seasonalities>("SeasonalityId", ref this.fSeasonalityId, value);
        }
    }

    /// <summary>
    /// WeightInGrams and VolumeInCm3 are floats, so values such as 0.1 are stored approximately.
    /// </summary>
    public System.Nullable<float> WeightInGrams
    {
        get
        {
            return this.fWeightInGrams;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<float>>("WeightInGrams", ref this.fWeightInGrams, value);
        }
    }

    public System.Nullable<float> VolumeInCm3
    {
        get
        {
            return this.fVolumeInCm3;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<float>>("VolumeInCm3", ref this.fVolumeInCm3, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesCompositions")]
    public Compositions CompositionId
    {
        get
        {
            return this.fCompositionId;
        }
        set
        {
            base.SetPropertyValue<Compositions>("CompositionId", ref this.fCompositionId, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesOriginCountries")]
    public OriginCountries OriginCountryId
    {
        get
        {
            return this.fOriginCountryId;
        }
        set
        {
            base.SetPropertyValue<OriginCountries>("OriginCountryId", ref this.fOriginCountryId, value);
        }
    }

    /// <summary>
    /// CustomsCodeId carries Size(50) together with its association.
    /// </summary>
    [DevExpress.Xpo.SizeAttribute(50)]
    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesCustomsCodes")]
    public CustomsCodes CustomsCodeId
    {
        get
        {
            return this.fCustomsCodeId;
        }
        set
        {
            base.SetPropertyValue<CustomsCodes>("CustomsCodeId", ref this.fCustomsCodeId, value);
        }
    }

    /// <summary>
    /// IsReorderable is a plain flag. MinReorderQty below is nullable decimal and is not tied to it
    /// by any check here.
    /// </summary>
    public bool IsReorderable
    {
        get
        {
            return this.fIsReorderable;
        }
        set
        {
            base.SetPropertyValue<bool>("IsReorderable", ref this.fIsReorderable, value);
        }
    }

    /// <summary>
    /// Null means no minimum is set. The decimal type allows fractional quantities such as 2.5.
    /// </summary>
    public System.Nullable<decimal> MinReorderQty
    {
        get
        {
            return this.fMinReorderQty;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<decimal>>("MinReorderQty", ref this.fMinReorderQty, value);
        }
    }

    public bool IsReplenishable
    {
        get
        {
            return this.fIsReplenishable;
        }
        set
        {
            base.SetPropertyValue<bool>("IsReplenishable", ref this.fIsReplenishable, value);
        }
    }

    public bool IsSensitive
    {
        get
        {
            return this.fIsSensitive;
        }
        set
        {
            base.SetPropertyValue<bool>("IsSensitive", ref this.fIsSensitive, value);
        }
    }

    public bool IsNickelFree
    {
        get
        {
            return this.fIsNickelFree;
        }
        set
        {
            base.SetPropertyValue<bool>("IsNickelFree", ref this.fIsNickelFree, value);
        }
    }

    /// <summary>
    /// Within this class CreateTime and ModifyTime are plain stored values; nothing here stamps
    /// them when the object is created or changed.
    /// </summary>
    public System.DateTime CreateTime
    {
        get
        {
            return this.fCreateTime;
        }
        set
        {
            base.SetPropertyValue<System.DateTime>("CreateTime", ref this.fCreateTime, value);
        }
    }

    public System.DateTime ModifyTime
    {
        get
        {
            return this.fModifyTime;
        }
        set
        {
            base.SetPropertyValue<System.DateTime>("ModifyTime", ref this.fModifyTime, value);
        }
    }

    /// <summary>
    /// A null DisableTime leaves the product without a disable date. The class itself never
    /// compares it with the current time.
    /// </summary>
    public System.Nullable<System.DateTime> DisableTime
    {
        get
        {
            return this.fDisableTime;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<System.DateTime>>("DisableTime", ref this.fDisableTime, value);
        }
    }

    /// <summary>
    /// Attribute0Id to Attribute9Id are ten parallel slots, each pointing at its own lookup type
    /// (ProductAttributes0 to ProductAttributes9) through its own association.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes0")]
    public ProductAttributes0 Attribute0Id
    {
        get
        {
            return this.fAttribute0Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes0>("Attribute0Id", ref this.fAttribute0Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes1")]
    public ProductAttributes1 Attribute1Id
    {
        get
        {
            return this.fAttribute1Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes1>("Attribute1Id", ref this.fAttribute1Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes2")]
    public ProductAttributes2 Attribute2Id
    {
        get
        {
            return this.fAttribute2Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes2>("Attribute2Id", ref this.fAttribute2Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes3")]
    public ProductAttributes3 Attribute3Id
    {
        get
        {
            return this.fAttribute3Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes3>("Attribute3Id", ref this.fAttribute3Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes4")]
    public ProductAttributes4 Attribute4Id
    {
        get
        {
            return this.fAttribute4Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes4>("Attribute4Id", ref this.fAttribute4Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes5")]
    public ProductAttributes5 Attribute5Id
    {
        get
        {
            return this.fAttribute5Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes5>("Attribute5Id", ref this.fAttribute5Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes6")]
    public ProductAttributes6 Attribute6Id
    {
        get
        {
            return this.fAttribute6Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes6>("Attribute6Id", ref this.fAttribute6Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes7")]
    public ProductAttributes7 Attribute7Id
    {
        get
        {
            return this.fAttribute7Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes7>("Attribute7Id", ref this.fAttribute7Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes8")]
    public ProductAttributes8 Attribute8Id
    {
        get
        {
            return this.fAttribute8Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes8>("Attribute8Id", ref this.fAttribute8Id, value);
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesProductAttributes9")]
    public ProductAttributes9 Attribute9Id
    {
        get
        {
            return this.fAttribute9Id;
        }
        set
        {
            base.SetPropertyValue<ProductAttributes9>("Attribute9Id", ref this.fAttribute9Id, value);
        }
    }

    /// <summary>
    /// StandardCost is a non-nullable decimal, so a product without a cost holds 0, not null.
    /// </summary>
    public decimal StandardCost
    {
        get
        {
            return this.fStandardCost;
        }
        set
        {
            base.SetPropertyValue<decimal>("StandardCost", ref this.fStandardCost, value);
        }
    }

    public bool IsSyncEnabled
    {
        get
        {
            return this.fIsSyncEnabled;
        }
        set
        {
            base.SetPropertyValue<bool>("IsSyncEnabled", ref this.fIsSyncEnabled, value);
        }
    }

    public bool HasSerialNumber
    {
        get
        {
            return this.fHasSerialNumber;
        }
        set
        {
            base.SetPropertyValue<bool>("HasSerialNumber", ref this.fHasSerialNumber, value);
        }
    }

    public bool IsPriceChangeRequired
    {
        get
        {
            return this.fIsPriceChangeRequired;
        }
        set
        {
            base.SetPropertyValue<bool>("IsPriceChangeRequired", ref this.fIsPriceChangeRequired, value);
        }
    }

    public bool MedicalDevice
    {
        get
        {
            return this.fMedicalDevice;
        }
        set
        {
            base.SetPropertyValue<bool>("MedicalDevice", ref this.fMedicalDevice, value);
        }
    }

    public bool IsPosSaleEnabled
    {
        get
        {
            return this.fIsPosSaleEnabled;
        }
        set
        {
            base.SetPropertyValue<bool>("IsPosSaleEnabled", ref this.fIsPosSaleEnabled, value);
        }
    }

    public bool IsWorkOrderSaleEnabled
    {
        get
        {
            return this.fIsWorkOrderSaleEnabled;
        }
        set
        {
            base.SetPropertyValue<bool>("IsWorkOrderSaleEnabled", ref this.fIsWorkOrderSaleEnabled, value);
        }
    }

    public bool IsOutOfStockSaleEnabled
    {
        get
        {
            return this.fIsOutOfStockSaleEnabled;
        }
        set
        {
            base.SetPropertyValue<bool>("IsOutOfStockSaleEnabled", ref this.fIsOutOfStockSaleEnabled, value);
        }
    }

    public bool IsDiscountEnabled
    {
        get
        {
            return this.fIsDiscountEnabled;
        }
        set
        {
            base.SetPropertyValue<bool>("IsDiscountEnabled", ref this.fIsDiscountEnabled, value);
        }
    }

    /// <summary>
    /// Despite its name, DefaultSupplierId points at a Companies object through the
    /// ProductsReferencesCompanies association.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesCompanies")]
    public Companies DefaultSupplierId
    {
        get
        {
            return this.fDefaultSupplierId;
        }
        set
        {
            base.SetPropertyValue<Companies>("DefaultSupplierId", ref this.fDefaultSupplierId, value);
        }
    }

    public bool IsManualVoucher
    {
        get
        {
            return this.fIsManualVoucher;
        }
        set
        {
            base.SetPropertyValue<bool>("IsManualVoucher", ref this.fIsManualVoucher, value);
        }
    }

    /// <summary>
    /// SizeAttribute.Unlimited maps the byte array to an unbounded binary column.
    /// MemberDesignTimeVisibility(true) keeps the member visible in designers.
    /// </summary>
    [DevExpress.Xpo.SizeAttribute(DevExpress.Xpo.SizeAttribute.Unlimited)]
    [DevExpress.Xpo.MemberDesignTimeVisibilityAttribute(true)]
    public byte[] ImageIcon
    {
        get
        {
            return this.fImageIcon;
        }
        set
        {
            base.SetPropertyValue<byte[]>("ImageIcon", ref this.fImageIcon, value);
        }
    }

    /// <summary>
    /// ReorderLotSizeMultiplier, SaleEndDays and ValidityDays are plain ints with no range checks
    /// in their setters, so zero or negative values are accepted.
    /// </summary>
    public int ReorderLotSizeMultiplier
    {
        get
        {
            return this.fReorderLotSizeMultiplier;
        }
        set
        {
            base.SetPropertyValue<int>("ReorderLotSizeMultiplier", ref this.fReorderLotSizeMultiplier, value);
        }
    }

    public int SaleEndDays
    {
        get
        {
            return this.fSaleEndDays;
        }
        set
        {
            base.SetPropertyValue<int>("SaleEndDays", ref this.fSaleEndDays, value);
        }
    }

    public int ValidityDays
    {
        get
        {
            return this.fValidityDays;
        }
        set
        {
            base.SetPropertyValue<int>("ValidityDays", ref this.fValidityDays, value);
        }
    }

    public bool HasLotNumber
    {
        get
        {
            return this.fHasLotNumber;
        }
        set
        {
            base.SetPropertyValue<bool>("HasLotNumber", ref this.fHasLotNumber, value);
        }
    }

    public string CompositionExtended
    {
        get
        {
            return this.fCompositionExtended;
        }
        set
        {
            base.SetPropertyValue<string>("CompositionExtended", ref this.fCompositionExtended, value);
        }
    }

    public string UsageInstructions
    {
        get
        {
            return this.fUsageInstructions;
        }
        set
        {
            base.SetPropertyValue<string>("UsageInstructions", ref this.fUsageInstructions, value);
        }
    }

    public System.Nullable<System.DateTime> EnableTime
    {
        get
        {
            return this.fEnableTime;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<System.DateTime>>("EnableTime", ref this.fEnableTime, value);
        }
    }

    public string ExternalCode
    {
        get
        {
            return this.fExternalCode;
        }
        set
        {
            base.SetPropertyValue<string>("ExternalCode", ref this.fExternalCode, value);
        }
    }

    public bool IsEcommerceEnabled
    {
        get
        {
            return this.fIsEcommerceEnabled;
        }
        set
        {
            base.SetPropertyValue<bool>("IsEcommerceEnabled", ref this.fIsEcommerceEnabled, value);
        }
    }

    /// <summary>
    /// Nullable bool gives three states: true, false, or null when the choice was never made.
    /// </summary>
    public System.Nullable<bool> IsRefundable
    {
        get
        {
            return this.fIsRefundable;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<bool>>("IsRefundable", ref this.fIsRefundable, value);
        }
    }

    public System.Nullable<bool> IsInventoriable
    {
        get
        {
            return this.fIsInventoriable;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<bool>>("IsInventoriable", ref this.fIsInventoriable, value);
        }
    }

    public bool ExcludeFromSellOutStatistics
    {
        get
        {
            return this.fExcludeFromSellOutStatistics;
        }
        set
        {
            base.SetPropertyValue<bool>("ExcludeFromSellOutStatistics", ref this.fExcludeFromSellOutStatistics, value);
        }
    }

    /// <summary>
    /// CreateCompanyId is a raw nullable int, not a Companies reference, so XPO neither loads nor
    /// validates the company it names.
    /// </summary>
    public System.Nullable<int> CreateCompanyId
    {
        get
        {
            return this.fCreateCompanyId;
        }
        set
        {
            base.SetPropertyValue<System.Nullable<int>>("CreateCompanyId", ref this.fCreateCompanyId, value);
        }
    }

    /// <summary>
    /// This association name carries a property suffix, so the other end must use the exact same
    /// string for XPO to pair them.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute("ProductsReferencesStoreBrands_StoreBrandId")]
    public StoreBrands StoreBrandId
    {
        get
        {
            return this.fStoreBrandId;
        }
        set
        {
            base.SetPropertyValue<StoreBrands>("StoreBrandId", ref this.fStoreBrandId, value);
        }
    }

    /// <summary>
    /// GetCollection creates the collection on first access and loads the related rows through this
    /// object's session. The string passed must match the property name.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute("PriceListChangesReferencesProducts")]
    public XPCollection<PriceListChanges> PriceListChangesCollection
    {
        get
        {
            return base.GetCollection<PriceListChanges>("PriceListChangesCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("PriceListsDetailsReferencesProducts")]
    public XPCollection<PriceListsDetails> PriceListsDetailsCollection
    {
        get
        {
            return base.GetCollection<PriceListsDetails>("PriceListsDetailsCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductBoxesReferencesProducts")]
    public XPCollection<ProductBoxes> ProductBoxesCollection
    {
        get
        {
            return base.GetCollection<ProductBoxes>("ProductBoxesCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductFamilyAttributesReferencesProducts")]
    public XPCollection<ProductFamilyAttributes> ProductFamilyAttributesCollection
    {
        get
        {
            return base.GetCollection<ProductFamilyAttributes>("ProductFamilyAttributesCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductImagesReferencesProducts")]
    public XPCollection<ProductImages> ProductImagesCollection
    {
        get
        {
            return base.GetCollection<ProductImages>("ProductImagesCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("PromotionDetailsReferencesProducts")]
    public XPCollection<PromotionDetails> PromotionDetailsCollection
    {
        get
        {
            return base.GetCollection<PromotionDetails>("PromotionDetailsCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("PurchaseOrderProductsReferencesProducts")]
    public XPCollection<PurchaseOrderProducts> PurchaseOrderProductsCollection
    {
        get
        {
            return base.GetCollection<PurchaseOrderProducts>("PurchaseOrderProductsCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("StylesReferencesProducts")]
    public XPCollection<Styles> StylesCollection
    {
        get
        {
            return base.GetCollection<Styles>("StylesCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("PurchasePlanDetailsReferencesProducts")]
    public XPCollection<PurchasePlanDetails> PurchasePlanDetailsCollection
    {
        get
        {
            return base.GetCollection<PurchasePlanDetails>("PurchasePlanDetailsCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("ProductFeaturesReferencesProducts")]
    public XPCollection<ProductFeatures> ProductFeaturesCollection
    {
        get
        {
            return base.GetCollection<ProductFeatures>("ProductFeaturesCollection");
        }
    }

    /// <summary>
    /// ProductSupplierCollection uses an Association attribute with no explicit name.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute()]
    public XPCollection<ProductSuppliers> ProductSupplierCollection
    {
        get
        {
            return base.GetCollection<ProductSuppliers>("ProductSupplierCollection");
        }
    }

    [DevExpress.Xpo.AssociationAttribute("BuyerPlanProductsReferencesProducts")]
    public XPCollection<BuyerPlanProducts> BuyerPlanProductsCollection
    {
        get
        {
            return base.GetCollection<BuyerPlanProducts>("BuyerPlanProductsCollection");
        }
    }

    /// <summary>
    /// The type is fully qualified; it resolves to the same ZalleVel.MELRATRADataModelCode
    /// namespace imported at the top.
    /// </summary>
    [DevExpress.Xpo.AssociationAttribute("ProductPromotionTypeExclusionsReferencesProducts")]
    public XPCollection<ZalleVel.MELRATRADataModelCode.ProductPromotionTypeExclusions> ProductPromotionTypeExclusionsCollection
    {
        get
        {
            return base.GetCollection<ZalleVel.MELRATRADataModelCode.ProductPromotionTypeExclusions>("ProductPromotionTypeExclusionsCollection");
        }
    }

    /// <summary>
    /// Static backing store: one price list for the whole process, shared by every Products
    /// instance in every session, not one per store or per product.
    /// </summary>
    static B2CPriceLists b2cPriceList { get; set; }

    /// <summary>
    /// AcquisitionPriceList is shared the same way: replacing it changes what ACQPrice returns for
    /// every product at once.
    /// </summary>
    static PriceLists acquisitionPriceList { get; set; }

    /// <summary>
    /// B2CPrice is computed on each read and never saved. Each access runs a lookup, so reading it
    /// for many rows in a grid issues one lookup per row.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    public decimal B2CPrice
    {
        get
        {
            // With no B2C list assigned, the getter throws a plain Exception. Its Italian message
            // says no B2C price list is linked to the store.
            if (b2cPriceList == null)
            {
                throw new Exception("Listino B2C non associato al negozio!");
            }
            else
            {
                // Positional parameters bind the list's PriceListId to the first ? and this
                // product's ProductId to the second, so the values are passed as data rather than
                // spliced into the criteria text.
                CriteriaOperator myFilter = CriteriaOperator.Parse("PriceListId = ? and ProductId = ?", new Object[] { b2cPriceList.PriceListId, ProductId });
                // The search runs in the price list's session, not in this product's Session, so
                // the two objects may come from different sessions.
                PriceListsDetails myPriceListDetail = b2cPriceList.Session.FindObject<PriceListsDetails>(myFilter);
                // A missing detail row yields 0, the same result as a stored price of 0. A found
                // price is rounded to two decimals with AwayFromZero, so 12.345 becomes 12.35 and
                // -12.345 becomes -12.35, where banker's rounding would give 12.34.
                if (myPriceListDetail == null) { return 0; }
                else { return Math.Round(myPriceListDetail.Price,2,MidpointRounding.AwayFromZero); }
            }
        }
    }

    /// <summary>
    /// Setting B2CPriceList replaces the static list used by B2CPrice for all products. It must be
    /// assigned before B2CPrice is read, or that getter throws.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    public static B2CPriceLists B2CPriceList
    {
        get { return b2cPriceList; }
        set { b2cPriceList = value; }
    }

    /// <summary>
    /// This static setter switches the list that ACQPrice reads from for every product. Leaving it
    /// null makes ACQPrice return 0.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    public static PriceLists AcquisitionPriceList
    {
        get { return acquisitionPriceList; }
        set { acquisitionPriceList = value; }
    }
    /// <summary>
    /// Unlike B2CPrice, ACQPrice returns 0 when no list is assigned instead of throwing, and it
    /// returns the stored price without rounding.
    /// </summary>
    [DevExpress.Xpo.NonPersistent]
    public decimal ACQPrice
    {
        get
        {
            if (acquisitionPriceList == null)
            {
                return 0;
            }
            else
            {
                // Same two-parameter filter as in B2CPrice, evaluated in the acquisition list's
                // own session.
                CriteriaOperator myFilter = CriteriaOperator.Parse("PriceListId = ? and ProductId = ?", new Object[] { acquisitionPriceList.PriceListId, ProductId });
                PriceListsDetails myPriceListDetail = acquisitionPriceList.Session.FindObject<PriceListsDetails>(myFilter);
                // A missing detail row gives 0. A found price is returned with all its stored
                // decimals, so 3.14159 stays 3.14159.
                if (myPriceListDetail == null) { return 0; }
                else { return myPriceListDetail.Price; }
            }
        }
    }
}
