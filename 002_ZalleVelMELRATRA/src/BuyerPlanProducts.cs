/*
 * Models one product line of a buyer plan as a DevExpress XPO persistent object, and turns that
 * line into real catalogue records. Most members are stored fields and references. Sale price
 * without VAT and markup are computed on read. Changing unit cost or either discount recomputes
 * the stored net cost. GenerateProduct runs a fixed sequence in the object's own Session: it
 * validates, then creates the product, resolves colors, creates styles with barcodes, adds
 * price-list rows and copies images; each step after the product step relies on ProductId set by
 * CreateProductRow. Nothing here calls Save or commits, so the new objects persist only when the
 * caller commits the Session.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Helpers;
using System;

namespace ZalleVel.MELRATRA
{
    /// <summary>
    /// Derives from XPLiteObject, so it has no optimistic-locking or deferred-deletion columns, and
    /// its lifetime is tied to the Session passed to the constructor.
    /// </summary>
    public class BuyerPlanProducts : XPLiteObject
    {
        int fBuyerPlanProductId;
        [Key(true)]
        public int BuyerPlanProductId
        {
            get => fBuyerPlanProductId;
            set => SetPropertyValue(nameof(BuyerPlanProductId), ref fBuyerPlanProductId, value);
        }
        /// <summary>
        /// Owning plan; it supplies DefaultVatRate for the ex-VAT price, and SeasonId and
        /// SupplierId for the generated product.
        /// </summary>
        BuyerPlans fBuyerPlanId;
        [Association("BuyerPlanProductsReferencesBuyerPlans")]
        public BuyerPlans BuyerPlanId
        {
            get => fBuyerPlanId;
            set => SetPropertyValue(nameof(BuyerPlanId), ref fBuyerPlanId, value);
        }
        /// <summary>
        /// Stays null until CreateProductRow assigns the generated product; ReadOnly and all later
        /// generation steps depend on it being set.
        /// </summary>
        Products fProductId;
        [Size(4)]
        [Association("BuyerPlanProductsReferencesProducts")]
        public Products ProductId
        {
            get => fProductId;
            set => SetPropertyValue(nameof(ProductId), ref fProductId, value);
        }
        string fCode;
        [Size(50)]
        public string Code
        {
            get => fCode;
            set => SetPropertyValue(nameof(Code), ref fCode, value);
        }
        string fName;
        [Size(500)]
        public string Name
        {
            get => fName;
            set => SetPropertyValue(nameof(Name), ref fName, value);
        }
        ProductSubfamilies fProductSubfamilyId;
        [Association("BuyerPlanProductsReferencesProductSubfamilies")]
        public ProductSubfamilies ProductSubfamilyId
        {
            get => fProductSubfamilyId;
            set => SetPropertyValue(nameof(ProductSubfamilyId), ref fProductSubfamilyId, value);
        }
        /// <summary>
        /// Not stored; derived from the stored VAT-included price each time it is read, so it never
        /// goes stale.
        /// </summary>
        [NonPersistent]
        public decimal UnitSalePriceVatExcluded
        {
            get
            {
                // Without a plan there is no VAT rate, so the price reads as zero instead of
                // throwing.
                if (BuyerPlanId == null)
                {
                    return 0m;
                }
                // The rate is used as a fraction: 12.20 included with a rate of 0.22 gives 12.20 /
                // 1.22 = 10.00.
                var vatRate = BuyerPlanId.DefaultVatRate;
                // Math.Round with two digits uses the default midpoint-to-even rounding, so a
                // result of exactly 0.125 becomes 0.12.
                return Math.Round(UnitSalePriceVatIncluded / (1m + vatRate), 2);
            }
        }
        /// <summary>
        /// Margin as a fraction of the ex-VAT sale price, not of cost: sale 10.00 and net cost 6.00
        /// give (10 - 6) / 10 = 0.4.
        /// </summary>
        [NonPersistent]
        public decimal Markup
        {
            get
            {
                // A zero net cost reports zero markup instead of 1, so lines without a cost do not
                // look fully profitable.
                if (NetUnitCostVatExluded == 0)
                {
                    return 0;
                }
                // Guards the division below; a zero sale price, including the no-plan case, also
                // yields zero.
                if (UnitSalePriceVatExcluded == 0)
                {
                    return 0;
                }
                return (UnitSalePriceVatExcluded - NetUnitCostVatExluded) / UnitSalePriceVatExcluded;
            }
        }
        string fDescription;
        [Size(SizeAttribute.Unlimited)]
        public string Description
        {
            get => fDescription;
            set => SetPropertyValue(nameof(Description), ref fDescription, value);
        }
        Materials fMaterialId;
        [Association("BuyerPlanProductsReferencesMaterials")]
        public Materials MaterialId
        {
            get => fMaterialId;
            set => SetPropertyValue(nameof(MaterialId), ref fMaterialId, value);
        }
        Compositions fCompositionId;
        [Association("BuyerPlanProductsReferencesCompositions")]
        public Compositions CompositionId
        {
            get => fCompositionId;
            set => SetPropertyValue(nameof(CompositionId), ref fCompositionId, value);
        }
        Vats fVatId;
        [Association("BuyerPlanProductsReferencesVats")]
        public Vats VatId
        {
            get => fVatId;
            set => SetPropertyValue(nameof(VatId), ref fVatId, value);
        }
        SizeClasses fSizeClassId;
        [Association("BuyerPlanProductsReferencesSizeClasses")]
        public SizeClasses SizeClassId
        {
            get => fSizeClassId;
            set => SetPropertyValue(nameof(SizeClassId), ref fSizeClassId, value);
        }
        ProducerLines fProducerLineId;
        [Association("BuyerPlanProductsReferencesProducerLines")]
        public ProducerLines ProducerLineId
        {
            get => fProducerLineId;
            set => SetPropertyValue(nameof(ProducerLineId), ref fProducerLineId, value);
        }
        string fNotes;
        [Size(SizeAttribute.Unlimited)]
        public string Notes
        {
            get => fNotes;
            set => SetPropertyValue(nameof(Notes), ref fNotes, value);
        }
        int fQuantity;
        public int Quantity
        {
            get => fQuantity;
            set => SetPropertyValue(nameof(Quantity), ref fQuantity, value);
        }
        decimal fUnitCostVatExcluded;
        /// <summary>
        /// Changing the unit cost recomputes NetUnitCostVatExluded from it and both discounts.
        /// </summary>
        public decimal UnitCostVatExcluded
        {
            get => fUnitCostVatExcluded;
            set
            {
                // SetPropertyValue returns true only when the value actually changed, so assigning
                // the same value does not recompute.
                if (SetPropertyValue(nameof(UnitCostVatExcluded), ref fUnitCostVatExcluded, value))
                {
                    // Skipped while XPO loads or saves the object, so the stored net cost read
                    // from the database is not overwritten by a recalculation.
                    if (!IsLoading && !IsSaving)
                    {
                        SetNetUnitCost();
                    }
                }
            }
        }
        decimal fDiscountPercent1;
        /// <summary>
        /// A fraction, not a whole percent: 0.10 means ten percent off. It is applied before
        /// DiscountPercent2.
        /// </summary>
        public decimal DiscountPercent1
        {
            get => fDiscountPercent1;
            set
            {
                if (SetPropertyValue(nameof(DiscountPercent1), ref fDiscountPercent1, value))
                {
                    if (!IsLoading && !IsSaving)
                    {
                        SetNetUnitCost();
                    }
                }
            }
        }
        decimal fDiscountPercent2;
        /// <summary>
        /// Second discount, applied to the already discounted cost. The two compound, so 0.10 and
        /// 0.05 give 14.5 percent off, not 15.
        /// </summary>
        public decimal DiscountPercent2
        {
            get => fDiscountPercent2;
            set
            {
                if (SetPropertyValue(nameof(DiscountPercent2), ref fDiscountPercent2, value))
                {
                    if (!IsLoading && !IsSaving)
                    {
                        SetNetUnitCost();
                    }
                }
            }
        }
        decimal fNetUnitCostVatExluded;
        /// <summary>
        /// Stored net cost without VAT; it becomes the product's StandardCost and the ACQ price. A
        /// value assigned directly is replaced the next time cost or a discount changes outside
        /// loading or saving.
        /// </summary>
        public decimal NetUnitCostVatExluded
        {
            get => fNetUnitCostVatExluded;
            set => SetPropertyValue(nameof(NetUnitCostVatExluded), ref fNetUnitCostVatExluded, value);
        }
        decimal fUnitSalePriceVatIncluded;
        /// <summary>
        /// The only stored sale price; the ex-VAT price and markup derive from it, and it is
        /// written unchanged, VAT included, to the B2C price list.
        /// </summary>
        public decimal UnitSalePriceVatIncluded
        {
            get => fUnitSalePriceVatIncluded;
            set => SetPropertyValue(nameof(UnitSalePriceVatIncluded), ref fUnitSalePriceVatIncluded, value);
        }
        string fEnglishName;
        [Size(500)]
        public string EnglishName
        {
            get => fEnglishName;
            set => SetPropertyValue(nameof(EnglishName), ref fEnglishName, value);
        }
        string fLabelName;
        [Size(500)]
        public string LabelName
        {
            get => fLabelName;
            set => SetPropertyValue(nameof(LabelName), ref fLabelName, value);
        }
        ProductTypes fProductTypeId;
        [Association("BuyerPlanProductsReferencesProductTypes")]
        public ProductTypes ProductTypeId
        {
            get => fProductTypeId;
            set => SetPropertyValue(nameof(ProductTypeId), ref fProductTypeId, value);
        }
        Linkages fLinkageId;
        [Association("BuyerPlanProductsReferencesLinkages")]
        public Linkages LinkageId
        {
            get => fLinkageId;
            set => SetPropertyValue(nameof(LinkageId), ref fLinkageId, value);
        }
        UnitsOfMeasure fUnitOfMeasureId;
        [Association("BuyerPlanProductsReferencesUnitsOfMeasure")]
        public UnitsOfMeasure UnitOfMeasureId
        {
            get => fUnitOfMeasureId;
            set => SetPropertyValue(nameof(UnitOfMeasureId), ref fUnitOfMeasureId, value);
        }
        ProductGroups fProductGroupId;
        [Association("BuyerPlanProductsReferencesProductGroups")]
        public ProductGroups ProductGroupId
        {
            get => fProductGroupId;
            set => SetPropertyValue(nameof(ProductGroupId), ref fProductGroupId, value);
        }
        Themes fThemeId;
        [Association("BuyerPlanProductsReferencesThemes")]
        public Themes ThemeId
        {
            get => fThemeId;
            set => SetPropertyValue(nameof(ThemeId), ref fThemeId, value);
        }
        Events fEventId;
        [Association("BuyerPlanProductsReferencesEvents")]
        public Events EventId
        {
            get => fEventId;
            set => SetPropertyValue(nameof(EventId), ref fEventId, value);
        }
        Seasonalities fSeasonalityId;
        [Association("BuyerPlanProductsReferencesSeasonalities")]
        public Seasonalities SeasonalityId
        {
            get => fSeasonalityId;
            set => SetPropertyValue(nameof(SeasonalityId), ref fSeasonalityId, value);
        }
        float fWeightInGrams;
        public float WeightInGrams
        {
            get => fWeightInGrams;
            set => SetPropertyValue(nameof(WeightInGrams), ref fWeightInGrams, value);
        }
        float fVolumeInCm3;
        public float VolumeInCm3
        {
            get => fVolumeInCm3;
            set => SetPropertyValue(nameof(VolumeInCm3), ref fVolumeInCm3, value);
        }
        OriginCountries fOriginCountryId;
        [Association("BuyerPlanProductsReferencesOriginCountries")]
        public OriginCountries OriginCountryId
        {
            get => fOriginCountryId;
            set => SetPropertyValue(nameof(OriginCountryId), ref fOriginCountryId, value);
        }
        CustomsCodes fCustomsCodeId;
        [Size(50)]
        [Association("BuyerPlanProductsReferencesCustomsCodes")]
        public CustomsCodes CustomsCodeId
        {
            get => fCustomsCodeId;
            set => SetPropertyValue(nameof(CustomsCodeId), ref fCustomsCodeId, value);
        }
        /// <summary>
        /// Can be filled by CreateProductImages from the plan's images when empty, and is mirrored
        /// onto the generated product.
        /// </summary>
        byte[] fImageIcon;
        [Size(SizeAttribute.Unlimited)]
        [MemberDesignTimeVisibility(true)]
        public byte[] ImageIcon
        {
            get => fImageIcon;
            set => SetPropertyValue(nameof(ImageIcon), ref fImageIcon, value);
        }
        bool fIsReorderable;
        public bool IsReorderable
        {
            get => fIsReorderable;
            set => SetPropertyValue(nameof(IsReorderable), ref fIsReorderable, value);
        }
        int fMinReorderQty;
        public int MinReorderQty
        {
            get => fMinReorderQty;
            set => SetPropertyValue(nameof(MinReorderQty), ref fMinReorderQty, value);
        }
        int fReorderLotSizeMultiplier;
        public int ReorderLotSizeMultiplier
        {
            get => fReorderLotSizeMultiplier;
            set => SetPropertyValue(nameof(ReorderLotSizeMultiplier), ref fReorderLotSizeMultiplier, value);
        }
        bool fIsReplenishable;
        public bool IsReplenishable
        {
            get => fIsReplenishable;
            set => SetPropertyValue(nameof(IsReplenishable), ref fIsReplenishable, value);
        }
        bool fIsSensitive;
        public bool IsSensitive
        {
            get => fIsSensitive;
            set => SetPropertyValue(nameof(IsSensitive), ref fIsSensitive, value);
        }
        bool fIsNickelFree;
        public bool IsNickelFree
        {
            get => fIsNickelFree;
            set => SetPropertyValue(nameof(IsNickelFree), ref fIsNickelFree, value);
        }
        ProductAttributes0 fAttribute0Id;
        [Association("BuyerPlanProductsReferencesProductAttributes0")]
        public ProductAttributes0 Attribute0Id
        {
            get => fAttribute0Id;
            set => SetPropertyValue(nameof(Attribute0Id), ref fAttribute0Id, value);
        }
        ProductAttributes1 fAttribute1Id;
        [Association("BuyerPlanProductsReferencesProductAttributes1")]
        public ProductAttributes1 Attribute1Id
        {
            get => fAttribute1Id;
            set => SetPropertyValue(nameof(Attribute1Id), ref fAttribute1Id, value);
        }
        ProductAttributes2 fAttribute2Id;
        [Association("BuyerPlanProductsReferencesProductAttributes2")]
        public ProductAttributes2 Attribute2Id
        {
            get => fAttribute2Id;
            set => SetPropertyValue(nameof(Attribute2Id), ref fAttribute2Id, value);
        }
        ProductAttributes3 fAttribute3Id;
        [Association("BuyerPlanProductsReferencesProductAttributes3")]
        public ProductAttributes3 Attribute3Id
        {
            get => fAttribute3Id;
            set => SetPropertyValue(nameof(Attribute3Id), ref fAttribute3Id, value);
        }
        ProductAttributes4 fAttribute4Id;
        [Association("BuyerPlanProductsReferencesProductAttributes4")]
        public ProductAttributes4 Attribute4Id
        {
            get => fAttribute4Id;
            set => SetPropertyValue(nameof(Attribute4Id), ref fAttribute4Id, value);
        }
        ProductAttributes5 fAttribute5Id;
        [Association("BuyerPlanProductsReferencesProductAttributes5")]
        public ProductAttributes5 Attribute5Id
        {
            get => fAttribute5Id;
            set => SetPropertyValue(nameof(Attribute5Id), ref fAttribute5Id, value);
        }
        ProductAttributes6 fAttribute6Id;
        [Association("BuyerPlanProductsReferencesProductAttributes6")]
        public ProductAttributes6 Attribute6Id
        {
            get => fAttribute6Id;
            set => SetPropertyValue(nameof(Attribute6Id), ref fAttribute6Id, value);
        }
        ProductAttributes7 fAttribute7Id;
        [Association("BuyerPlanProductsReferencesProductAttributes7")]
        public ProductAttributes7 Attribute7Id
        {
            get => fAttribute7Id;
            set => SetPropertyValue(nameof(Attribute7Id), ref fAttribute7Id, value);
        }
        ProductAttributes8 fAttribute8Id;
        [Association("BuyerPlanProductsReferencesProductAttributes8")]
        public ProductAttributes8 Attribute8Id
        {
            get => fAttribute8Id;
            set => SetPropertyValue(nameof(Attribute8Id), ref fAttribute8Id, value);
        }
        ProductAttributes9 fAttribute9Id;
        [Association("BuyerPlanProductsReferencesProductAttributes9")]
        public ProductAttributes9 Attribute9Id
        {
            get => fAttribute9Id;
            set => SetPropertyValue(nameof(Attribute9Id), ref fAttribute9Id, value);
        }
        bool fHasSerialNumber;
        public bool HasSerialNumber
        {
            get => fHasSerialNumber;
            set => SetPropertyValue(nameof(HasSerialNumber), ref fHasSerialNumber, value);
        }
        bool fMedicalDevice;
        public bool MedicalDevice
        {
            get => fMedicalDevice;
            set => SetPropertyValue(nameof(MedicalDevice), ref fMedicalDevice, value);
        }
        /// <summary>
        /// The colors of this line; CreateColorRows links each one to a Colors record before styles
        /// are built from them.
        /// </summary>
        [Association("BuyerPlanColorsReferencesBuyerPlanProducts")]
        public XPCollection<BuyerPlanColors> BuyerPlanColorsCollection
        {
            get { return GetCollection<BuyerPlanColors>(nameof(BuyerPlanColorsCollection)); }
        }
        /// <summary>
        /// The sizes of this line; each style takes its SizeId from the size it references.
        /// </summary>
        [Association("BuyerPlanSizesReferencesBuyerPlanProducts")]
        public XPCollection<BuyerPlanSizes> BuyerPlanSizesCollection
        {
            get { return GetCollection<BuyerPlanSizes>(nameof(BuyerPlanSizesCollection)); }
        }
        /// <summary>
        /// The size and color combinations; validation requires at least one, and each becomes a
        /// Styles record with one barcode.
        /// </summary>
        [Association("BuyerPlanStylesReferencesBuyerPlanProducts")]
        public XPCollection<BuyerPlanStyles> BuyerPlanStylesCollection
        {
            get { return GetCollection<BuyerPlanStyles>(nameof(BuyerPlanStylesCollection)); }
        }
        bool fIsManualEdited;
        public bool IsManualEdited
        {
            get => fIsManualEdited;
            set => SetPropertyValue(nameof(IsManualEdited), ref fIsManualEdited, value);
        }
        /// <summary>
        /// Source images; each one is copied to a ProductImages row for the generated product.
        /// </summary>
        [Association("BuyerPlanImagesReferencesBuyerPlanProducts")]
        public XPCollection<BuyerPlanImages> BuyerPlanImagesCollection
        {
            get { return GetCollection<BuyerPlanImages>(nameof(BuyerPlanImagesCollection)); }
        }
        string fSupplierProductCode;
        [Size(50)]
        public string SupplierProductCode
        {
            get => fSupplierProductCode;
            set => SetPropertyValue(nameof(SupplierProductCode), ref fSupplierProductCode, value);
        }
        public BuyerPlanProducts(Session session)
            : base(session)
        {
        }

        /// <summary>
        /// Compounds the cost and both discounts: 100 * (1 - 0.10) * (1 - 0.05) = 85.50. It runs
        /// only from the three setters above, so it is never triggered while loading or saving.
        /// </summary>
        private void SetNetUnitCost()
        {
            NetUnitCostVatExluded = UnitCostVatExcluded * (1 - DiscountPercent1) * (1 - DiscountPercent2);
        }
        /// <summary>
        /// Not stored; becomes true once a product has been generated and linked, and stays false
        /// until then.
        /// </summary>
        [NonPersistent]
        public bool ReadOnly
        {
            get
            {
                return ProductId != null;
            }
        }

        /// <summary>
        /// The order of the steps matters. Validation runs first, so a failed check creates
        /// nothing. The product must exist before styles, prices and images reference it. Colors
        /// must be resolved before styles read their ColorId.
        /// </summary>
        public void GenerateProduct()
        {
            try
            {
                ValidateWithException();

                CreateProductRow();

                CreateColorRows();

                CreateStyleAndBarcodeRows();

                CreatePriceListDetailRows();

                CreateProductImages();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries the original
                // message, with the original kept as the inner exception.
                throw new Exception("Error generating product " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The icon selection keeps the last default image. With images A (not default), B
        /// (default) and C (default) and no icon yet, A sets the icon, B replaces it, and C wins.
        /// If an icon already existed, only default images replace it.
        /// </summary>
        private void CreateProductImages()
        {
            foreach (BuyerPlanImages buyerPlanImage in BuyerPlanImagesCollection)
            {
                if (ImageIcon == null)
                {
                    ImageIcon = buyerPlanImage.ProductImageIcon;
                    // The product is updated as well, because CreateProductRow copied ImageIcon
                    // before this step ran.
                    ProductId.ImageIcon = buyerPlanImage.ProductImageIcon;
                }

                if (buyerPlanImage.IsDefault)
                {
                    ImageIcon = buyerPlanImage.ProductImageIcon;
                    ProductId.ImageIcon = buyerPlanImage.ProductImageIcon;
                }

                ProductImages productImage = new ProductImages(Session);
                productImage.ProductId = ProductId;
                productImage.ProductImage = buyerPlanImage.ProductImage;
                productImage.ProductImageIcon = buyerPlanImage.ProductImageIcon;
                productImage.IsDefault = buyerPlanImage.IsDefault;
                // Stores only today's date, with no time part.
                productImage.ModifyTime = DateTime.Now.Date;
            }
        }

        /// <summary>
        /// Public, so it can be called on its own before GenerateProduct; it throws on the first
        /// failed check and changes nothing.
        /// </summary>
        public void ValidateWithException()
        {
            // Reads BuyerPlanId without a null check, so the line is expected to belong to a plan.
            if (BuyerPlanId.SeasonId == null)
            {
                throw new Exception("Season is mandatory.");
            }
            if (String.IsNullOrEmpty(Code))
            {
                throw new ArgumentNullException(nameof(Code));
            }
            if (String.IsNullOrEmpty(Name))
            {
                throw new ArgumentNullException(nameof(Name));
            }
            if (ProductSubfamilyId == null)
            {
                throw new ArgumentNullException("Product Subfamily");
            }
            if (SizeClassId == null)
            {
                throw new ArgumentNullException("Size Class");
            }
            if (VatId == null)
            {
                throw new ArgumentNullException("Vat");
            }
            // At least one size and color combination is needed, since styles and barcodes are
            // generated from this collection.
            if (BuyerPlanStylesCollection.Count == 0)
            {
                throw new Exception("No styles (combinations) available. Create at least on color and size.");
            }
            // The price lists are looked up by code here and again in CreatePriceListDetailRows,
            // so both codes must exist when generation runs.
            var priceListB2C = Session.FindObject<PriceLists>(CriteriaOperator.Parse("Code = 'B2C'"));
            if (priceListB2C == null)
            {
                throw new Exception("Cannot find sale price list with code 'B2C'");
            }
            var priceListCost = Session.FindObject<PriceLists>(CriteriaOperator.Parse("Code = 'ACQ'"));
            if (priceListCost == null)
            {
                throw new Exception("Cannot find acquistition price list with code 'ACQ'");
            }

            foreach (BuyerPlanStyles item in BuyerPlanStylesCollection)
            {
                // StyleBarcodes are looked up by key using the barcode string, so a barcode
                // already known to the Session or database stops generation.
                StyleBarcodes existingBarcode = Session.GetObjectByKey<StyleBarcodes>(item.Barcode);
                if (existingBarcode != null)
                {
                    throw new Exception("Barcode " + existingBarcode.Barcode + " already exists");
                }
                if (string.IsNullOrEmpty(item.Barcode))
                {
                    throw new ArgumentNullException(nameof(item.Barcode));
                }
            }
        }

        /// <summary>
        /// Copies the line's descriptive fields and references onto a new Products object and links
        /// it back through ProductId, which also makes ReadOnly true.
        /// </summary>
        private void CreateProductRow()
        {
            Products product = new Products(Session);

            // The key comes from a stored procedure, not from the database on insert, so it is
            // known before anything is saved.
            product.ProductId = GetNextProductId();
            product.Code = Code;
            product.Name = Name;
            product.ProductSubfamilyId = ProductSubfamilyId;
            product.Description = Description;
            product.MaterialId = MaterialId;
            product.CompositionId = CompositionId;
            product.VatId = VatId;
            product.SizeClassId = SizeClassId;
            product.ProducerLineId = ProducerLineId;
            // The product's standard cost is the discounted net cost without VAT, not the raw unit
            // cost.
            product.StandardCost = NetUnitCostVatExluded;
            product.EnglishName = EnglishName;
            product.LabelName = LabelName;
            product.ProductTypeId = ProductTypeId;
            product.LinkageId = LinkageId;
            product.UnitOfMeasureId = UnitOfMeasureId;
            product.ProductGroupId = ProductGroupId;
            product.ThemeId = ThemeId;
            product.EventId = EventId;
            product.SeasonalityId = SeasonalityId;
            product.WeightInGrams = WeightInGrams;
            product.VolumeInCm3 = VolumeInCm3;
            product.OriginCountryId = OriginCountryId;
            product.CustomsCodeId = CustomsCodeId;
            product.ImageIcon = ImageIcon;
            product.IsReorderable = IsReorderable;
            product.MinReorderQty = MinReorderQty;
            product.ReorderLotSizeMultiplier = ReorderLotSizeMultiplier;
            product.IsReplenishable = IsReplenishable;
            product.IsSensitive = IsSensitive;
            product.IsNickelFree = IsNickelFree;
            product.Attribute0Id = Attribute0Id;
            product.Attribute1Id = Attribute1Id;
            product.Attribute2Id = Attribute2Id;
            product.Attribute3Id = Attribute3Id;
            product.Attribute4Id = Attribute4Id;
            product.Attribute5Id = Attribute5Id;
            product.Attribute6Id = Attribute6Id;
            product.Attribute7Id = Attribute7Id;
            product.Attribute8Id = Attribute8Id;
            product.Attribute9Id = Attribute9Id;
            product.HasSerialNumber = HasSerialNumber;
            product.MedicalDevice = MedicalDevice;
            // Supplier and season come from the owning plan rather than from this line.
            product.DefaultSupplierId = BuyerPlanId.SupplierId;
            product.SeasonId = BuyerPlanId.SeasonId;
            product.CreateTime = DateTime.Now;
            product.ModifyTime = DateTime.Now;

            // Sale and sync flags are fixed for every generated product and are not taken from the
            // plan line.
            product.IsDiscountEnabled = true;
            product.IsPosSaleEnabled = true;
            product.IsWorkOrderSaleEnabled = true;
            product.IsOutOfStockSaleEnabled = true;
            product.IsPriceChangeRequired = false;
            product.IsDiscountEnabled = true;
            product.IsSyncEnabled = true;

            // Later steps read this reference, so this assignment must stay at the end of product
            // creation and before any other step.
            ProductId = product;
        }

        /// <summary>
        /// Calls the stored procedure with a four-character string output parameter. It returns the
        /// value found by GetOutParameter, or null when no matching row is found or the value is
        /// not a string.
        /// </summary>
        private string GetNextProductId()
        {
            SprocParameter paramProductId = new SprocParameter("@ProductId");
            paramProductId.Size = 4;
            paramProductId.DbType = DevExpress.Xpo.DB.DBColumnType.String;
            paramProductId.Direction = SprocParameterDirection.Output;
            SelectedData procedureResult = Session.ExecuteSprocParametrized
                ("MELRATRAProductsGetNextProductId", paramProductId);

            return GetOutParameter(procedureResult, paramProductId.ParameterName ) as string;
        }

        /// <summary>
        /// Returns null as soon as any part of the result is missing. Otherwise it scans only the
        /// last result set for a two-value row whose first value equals the parameter name, and
        /// returns that row's second value.
        /// </summary>
        private object GetOutParameter(SelectedData result, string name)
        {
            if (result == null || result.ResultSet == null || result.ResultSet.Length == 0) return null;
            SelectStatementResultRow[] rows = result.ResultSet[result.ResultSet.Length - 1].Rows;
            if (rows == null || rows.Length == 0) return null;
            foreach (SelectStatementResultRow row in rows)
                if (row != null && row.Values != null && row.Values.Length == 2 && (string)row.Values[0] == name) return row.Values[1];
            return null;
        }

        /// <summary>
        /// Only colors not yet linked are handled. Each is matched by exact Name to an existing
        /// Colors record, or a new one is created with Code and Name both set to that name and no
        /// color group.
        /// </summary>
        private void CreateColorRows()
        {
            foreach (BuyerPlanColors item in BuyerPlanColorsCollection)
            {
                if (item.ColorId == null)
                {
                    Colors color = Session.FindObject<Colors>(CriteriaOperator.Parse("Name = ?", item.Name));
                    if (color == null)
                    {
                        color = new Colors(Session);
                        color.Code = item.Name;
                        color.Name = item.Name;
                        color.ColorGroupId = null;
                    }
                    // Linking the color here lets the style step read it, and a later run skips
                    // this item.
                    item.ColorId = color;
                }
            }
        }

        /// <summary>
        /// Only combinations without a style are processed, so running it again does not duplicate
        /// styles or barcodes. Setting StyleId at the end marks the item as done.
        /// </summary>
        private void CreateStyleAndBarcodeRows()
        {
            foreach (BuyerPlanStyles item in BuyerPlanStylesCollection)
            {
                if (item.StyleId == null)
                {
                    Styles style = new Styles(Session);
                    // Relies on every combination pointing to a size and a color whose ColorId was
                    // set by CreateColorRows.
                    style.SizeId = item.BuyerPlanSizeId.SizeId;
                    style.ColorId = item.BuyerPlanColorId.ColorId;
                    style.ProductId = ProductId;
                    style.AttributeId = 1;

                    // Each new style gets exactly one barcode, marked default and enabled,
                    // carrying the barcode checked during validation.
                    StyleBarcodes styleBarcode = new StyleBarcodes(Session);
                    styleBarcode.Barcode = item.Barcode;
                    styleBarcode.IsDefault = true;
                    // The barcode type is fetched by key 1, and the result is not checked for
                    // null.
                    styleBarcode.BarcodeTypeId = Session.GetObjectByKey<BarcodeTypes>(1);
                    styleBarcode.StyleId = style;
                    styleBarcode.IsEnabled = true;

                    item.StyleId = style;
                }
            }
        }

        /// <summary>
        /// Adds two price-list rows for the new product, both with zero discount: the acquisition
        /// list gets the net cost without VAT, and the B2C list gets the sale price with VAT
        /// included.
        /// </summary>
        private void CreatePriceListDetailRows()
        {
            #region cost price

            var priceListCost = Session.FindObject<PriceLists>(CriteriaOperator.Parse("Code = 'ACQ'"));
            PriceListsDetails productAcquisitionPriceDetail = new PriceListsDetails(Session);
            productAcquisitionPriceDetail.ProductId = ProductId;
            productAcquisitionPriceDetail.Price = NetUnitCostVatExluded;
            productAcquisitionPriceDetail.Discount = 0;
            productAcquisitionPriceDetail.PriceListId = priceListCost;

            #endregion cost price

            #region sale price

            var priceListB2C = Session.FindObject<PriceLists>(CriteriaOperator.Parse("Code = 'B2C'"));
            PriceListsDetails productPriceListDetail = new PriceListsDetails(Session);
            productPriceListDetail.ProductId = ProductId;
            productPriceListDetail.Price = UnitSalePriceVatIncluded;
            productPriceListDetail.Discount = 0;
            productPriceListDetail.PriceListId = priceListB2C;

            #endregion sale price
        }
    }
}
