/*
 * Converts products between the API DTOs and the XPO persistent objects, doing all reads and
 * writes on the one unitOfWork taken from BaseService. The constructor reads default reference
 * rows and opens the lookup collections once, before any call. CreateUpdateAsync resolves each
 * incoming code against those collections and checks the styles. It then finds an existing product
 * by Code and passes everything to MapCreateUpdateProductDTOToProductXPO, which fills the fields
 * and adds styles through CreateUpdateStyleAsync, before committing and mapping back with
 * MapXpoToDto. GetAsync, GetListAsync and DeleteAsync work by ProductId or modification time, and
 * GetStyleAsync finds a style by barcode or by product, color and size codes.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ProductDto = SydaBex.Models.ProductDto;

namespace SydaBex.Services
{
    /// <summary>
    /// Implements the generic CRUD contract with a string ProductId key, a DateListFilter for lists
    /// and CreateUpdateProductDto as the upsert input.
    /// </summary>
    public class ProductService : BaseService, ICrudService<ProductDto, string, DateListFilter, CreateUpdateProductDto>
    {
        /// <summary>
        /// Holds one incoming style after its color, size and optional attribute have been
        /// resolved, together with its source DTO. CreateUpdateAsync builds these while checking
        /// the request, before it knows whether the product exists, and
        /// MapCreateUpdateProductDTOToProductXPO uses them later to write the styles.
        /// </summary>
        public struct TempStyleXpo
        {
            public Colors color;
            public Sizes size;
            public StyleAttributes styleAttribute;
            public StyleDto styleDto;
        }

        /// <summary>
        /// When true and the request carries no styles, a single style with defaultColor and
        /// defaultSize is created for the product. The constructor always overwrites this
        /// initializer, and its parameter defaults to true.
        /// </summary>
        bool _autoGenerateStyle = false;
        /// <summary>
        /// When false, CreateUpdateAsync throws if an existing product arrives with a resolved size
        /// class different from its stored one.
        /// </summary>
        bool _canChangeSizeClass = false;


        #region Defaults

        ProductSubfamilies defaultProductSubfamily;
        Vats defaultVat;
        SizeClasses defaultSizeClass;
        Seasons defaultSeason;
        Sizes defaultSize;
        Colors defaultColor;
        BarcodeTypes defaultBarcodeType;
        Countries defaultCountry;
        Stores defaultStore;
        PriceLists defaultB2CPriceList;
        /// <summary>
        /// Price list that receives CreateUpdateProductDto.ACQPrice in
        /// MapCreateUpdateProductDTOToProductXPO.
        /// </summary>
        PriceLists defaultACQPriceList;
        #endregion

        #region Registry Collections

        /// <summary>
        /// Lookup collections bound to unitOfWork. They are created once per service instance and
        /// searched with LINQ by every CreateUpdateAsync call on that instance.
        /// </summary>
        XPCollection<ProductFamilies> productFamilies;
        XPCollection<ProductSubfamilies> productSubfamilies;
        XPCollection<Vats> vats;
        XPCollection<ProducerLines> producerLines;
        XPCollection<UnitsOfMeasure> unitsOfMeasures;
        XPCollection<ProductGroups> productGroups;
        XPCollection<Materials> materials;
        XPCollection<OriginCountries> originCountries;
        XPCollection<ProductTypes> productTypes;
        XPCollection<SizeClasses> sizeClasses;
        XPCollection<Colors> colors;
        XPCollection<Sizes> sizes;
        XPCollection<Seasons> seasons;
        XPCollection<ProductAttributes0> productAttributes0;
        XPCollection<ProductAttributes1> productAttributes1;
        XPCollection<ProductAttributes2> productAttributes2;
        XPCollection<ProductAttributes3> productAttributes3;
        XPCollection<ProductAttributes4> productAttributes4;
        XPCollection<ProductAttributes5> productAttributes5;
        XPCollection<ProductAttributes6> productAttributes6;
        XPCollection<ProductAttributes7> productAttributes7;
        XPCollection<ProductAttributes8> productAttributes8;
        XPCollection<ProductAttributes9> productAttributes9;
        /// <summary>
        /// Shares its name with a local variable in CreateUpdateAsync, which is why that method
        /// reaches this field through this.
        /// </summary>
        XPCollection<StoreBrands> storeBrandCode;

        #endregion


        /// <summary>
        /// Stores the two flags, then reads the defaults and then creates the lookup collections.
        /// ReadDefaults is virtual and runs inside this constructor, so an override in a subclass
        /// runs before that subclass's own constructor body.
        /// </summary>
        public ProductService(UnitOfWork unitOfWork, bool autoGenerateStyle = true, bool canChangeSizeClass = false) : base(unitOfWork)
        {
            _autoGenerateStyle = autoGenerateStyle;
            _canChangeSizeClass = canChangeSizeClass;
            ReadDefaults();
            LoadRegistryCollections();
        }

        /// <summary>
        /// Only builds the collection objects over unitOfWork. CreateUpdateAsync depends on these
        /// fields being set, and the constructor guarantees that.
        /// </summary>
        private void LoadRegistryCollections()
        {
            productFamilies = new XPCollection<ProductFamilies>(unitOfWork);
            productSubfamilies = new XPCollection<ProductSubfamilies>(unitOfWork);
            producerLines = new XPCollection<ProducerLines>(unitOfWork);
            unitsOfMeasures = new XPCollection<UnitsOfMeasure>(unitOfWork);
            productGroups = new XPCollection<ProductGroups>(unitOfWork);
            materials = new XPCollection<Materials>(unitOfWork);
            originCountries = new XPCollection<OriginCountries>(unitOfWork);
            productTypes = new XPCollection<ProductTypes>(unitOfWork);
            vats = new XPCollection<Vats>(unitOfWork);

            sizeClasses = new XPCollection<SizeClasses>(unitOfWork);
            colors = new XPCollection<Colors>(unitOfWork);
            sizes = new XPCollection<Sizes>(unitOfWork);
            seasons = new XPCollection<Seasons>(unitOfWork);

            productAttributes0 = new XPCollection<ProductAttributes0>(unitOfWork);
            productAttributes1 = new XPCollection<ProductAttributes1>(unitOfWork);
            productAttributes2 = new XPCollection<ProductAttributes2>(unitOfWork);
            productAttributes3 = new XPCollection<ProductAttributes3>(unitOfWork);
            productAttributes4 = new XPCollection<ProductAttributes4>(unitOfWork);
            productAttributes5 = new XPCollection<ProductAttributes5>(unitOfWork);
            productAttributes6 = new XPCollection<ProductAttributes6>(unitOfWork);
            productAttributes7 = new XPCollection<ProductAttributes7>(unitOfWork);
            productAttributes8 = new XPCollection<ProductAttributes8>(unitOfWork);
            productAttributes9 = new XPCollection<ProductAttributes9>(unitOfWork);
            storeBrandCode = new XPCollection<StoreBrands>(unitOfWork);


        }

        /// <summary>
        /// Looks up each default reference row by a fixed code. It also sets Products.B2CPriceList,
        /// which is reached through the type rather than an instance, to the first B2C price list
        /// of store 1 whose StartDate is before now and whose EndDate is after now; both bounds are
        /// strict.
        /// </summary>
        protected virtual void ReadDefaults()
        {
            Products.B2CPriceList = unitOfWork.Query<B2CPriceLists>().FirstOrDefault(x => x.StoreId.StoreId == 1 && x.StartDate < DateTime.Now && x.EndDate > DateTime.Now);
            defaultProductSubfamily = unitOfWork.Query<ProductSubfamilies>().FirstOrDefault(x => x.Code == "-");
            defaultVat = unitOfWork.Query<Vats>().FirstOrDefault(x => x.Code == "22");
            defaultSizeClass = unitOfWork.Query<SizeClasses>().FirstOrDefault(x => x.Code == "-");
            defaultSeason = unitOfWork.Query<Seasons>().FirstOrDefault(x => x.Code == "-");
            defaultSize = unitOfWork.Query<Sizes>().FirstOrDefault(x => x.Code == "-");
            defaultColor = unitOfWork.Query<Colors>().FirstOrDefault(x => x.Code == "-");
            defaultBarcodeType = unitOfWork.Query<BarcodeTypes>().FirstOrDefault(x => x.Code == "E13");

            defaultCountry = unitOfWork.Query<Countries>().FirstOrDefault(x => x.CodeISO2 == "IT");
            // Loads the store whose key is 1 directly by primary key rather than by code.
            defaultStore = unitOfWork.GetObjectByKey<Stores>(1);
            defaultB2CPriceList = unitOfWork.Query<PriceLists>().FirstOrDefault(x => x.Code == "B2C");
            defaultACQPriceList = unitOfWork.Query<PriceLists>().FirstOrDefault(x => x.Code == "ACQ");
        }

        #region ICrudService Implementation

        /// <summary>
        /// Matches ProductId exactly and throws when no product has it, so callers never receive
        /// null.
        /// </summary>
        public async Task<ProductDto> GetAsync(string id)
        {
            var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.ProductId == id);
            if (product == null)
            {
                throw new Exception("The Product with the specified ProductId does not exist");
            }

            return MapXpoToDto(product);
        }

        /// <summary>
        /// Builds two queries and merges their results. The first keeps products whose own
        /// ModifyTime lies in the range. The second keeps products that have at least one style
        /// modified in the range. A null FromDate or ToDate leaves that side of the range open.
        /// </summary>
        public async Task<List<ProductDto>> GetListAsync(DateListFilter input)
        {
            var query = unitOfWork.Query<Products>().AsQueryable();
            var query1 = unitOfWork.Query<Products>().AsQueryable();

            // With both bounds null, query keeps every product, while query1 still keeps only
            // products that have at least one style.
            if (input.FromDate != null)
            {
                query = query.Where(x => x.ModifyTime >= input.FromDate);
            }
            if (input.ToDate != null)
            {
                query = query.Where(x => x.ModifyTime <= input.ToDate);
            }
            // The null checks are written inside the predicate so both bounds are evaluated per
            // style. For example, with FromDate 1 March and ToDate null, a product with one style
            // modified on 5 March matches even if the product itself was last modified in January.
            query1 = query1.Where(x => x.StylesCollection.Any(s => (input.FromDate == null || s.ModifyTime >= input.FromDate) && (input.ToDate == null || s.ModifyTime <= input.ToDate)));

            var res = await query.OrderBy(x => x.ModifyTime).ToListAsync();

            // Products found through their styles are ordered by their newest style's ModifyTime.
            var byStyles = await query1.OrderBy(x => x.StylesCollection.Max(s => s.ModifyTime)).ToListAsync();
            // Union keeps res in ModifyTime order and appends only those byStyles products not
            // already present under default equality, so a product matching both ways appears
            // once, in its first position.
            res = res.Union(byStyles).ToList();
            return res.Select(MapXpoToDto).ToList();

        }

        /// <summary>
        /// Reloads the product's styles, and then each style's barcodes, so the DTO reflects the
        /// stored rows and not any cached state. It then copies the scalar fields. ExternalId is
        /// taken from Code, and the product must have a subfamily because that reference is read
        /// without a null check.
        /// </summary>
        public ProductDto MapXpoToDto(Products productXPO)
        {
            unitOfWork.Reload(productXPO.StylesCollection);

            foreach (Styles style in productXPO.StylesCollection)
            {
                unitOfWork.Reload(style.StyleBarcodesCollection);
            }

            var apiModel = new ProductDto()
            {
                ProductId = productXPO.ProductId,
                ExternalId = productXPO.Code,
                Name = productXPO.Name,
                ProductSubfamilyId = productXPO.ProductSubfamilyId.ProductSubfamilyId,
                ProductSubfamilyCode = productXPO.ProductSubfamilyId.Code,
                ProducerLineId = productXPO.ProducerLineId?.ProducerLineId,
                UnitOfMeasureId = productXPO.UnitOfMeasureId?.UnitOfMeasureId,
                UnitOfMeasureCode = productXPO.UnitOfMeasureId?.Code,
                WeightInGrams = (decimal?)productXPO.WeightInGrams,
                ReorderLotSizeMultiplier = productXPO.ReorderLotSizeMultiplier,
                VolumeInCm3 = (decimal?)productXPO.VolumeInCm3,
                CreateTime = productXPO.CreateTime,
                UpdateTime = productXPO.ModifyTime,
            };

            apiModel.Styles = new List<StylesOutDto>();
            // Each style needs both a color and a size, because ColorId.Name and SizeId.Code are
            // read directly.
            foreach (Styles style in productXPO.StylesCollection)
            {
                var styledto = new StylesOutDto()
                {
                    StyleId = style.StyleId,
                    Color = style.ColorId.Name,
                    Size = style.SizeId.Code
                };


                // Only the first barcode flagged IsDefault is exposed. A style without one gets a
                // DTO with Barcode left unset.
                var barcode = style.StyleBarcodesCollection.FirstOrDefault(x => x.IsDefault);
                if (barcode != null)
                {
                    styledto.Barcode = barcode.Barcode;
                }

                apiModel.Styles.Add(styledto);
            }

            return apiModel;
        }

        /// <summary>
        /// Upserts a product keyed by its Code. Every optional code in the request is resolved
        /// first. A code that is null or empty leaves its reference null, which later means keep
        /// the current value on update or use the default on insert.
        /// </summary>
        public async Task<ProductDto> CreateUpdateAsync(CreateUpdateProductDto createUpdateProductDTO)
        {
            ProductSubfamilies subfamilyXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.SubfamilyCode))
            {
                // Unlike the other lookups, this one matches on Contains. For example,
                // SubfamilyCode "12" selects whichever subfamily listed first has a code such as
                // "12", "112" or "A12".
                subfamilyXpo = productSubfamilies.FirstOrDefault(x => x.Code.Contains(createUpdateProductDTO.SubfamilyCode));
                if (subfamilyXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Subfamily", createUpdateProductDTO.SubfamilyCode);
                }
            }

            // Same pattern as the subfamily lookup but with exact equality. A given code that
            // resolves to nothing is reported through utilityService.RaiseEntityNotExists with the
            // entity label and the code.
            Vats vatXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.VatCode))
            {
                vatXpo = vats.FirstOrDefault(x => x.Code == createUpdateProductDTO.VatCode);
                if (vatXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Vats", createUpdateProductDTO.VatCode);
                }
            }

            SizeClasses sizeClassXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.SizeClassCode))
            {
                sizeClassXpo = sizeClasses.FirstOrDefault(x => x.Code == createUpdateProductDTO.SizeClassCode);
                if (sizeClassXpo == null)
                {
                    utilityService.RaiseEntityNotExists("SizeClass", createUpdateProductDTO.SizeClassCode);
                }
            }

            Seasons seasonXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.SeasonCode))
            {
                seasonXpo = seasons.FirstOrDefault(x => x.Code == createUpdateProductDTO.SeasonCode);
                if (seasonXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Season", createUpdateProductDTO.SeasonCode);
                }
            }

            ProducerLines producerLineXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProducerLineCode))
            {
                producerLineXpo = producerLines.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProducerLineCode);
                if (producerLineXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Producer Line", createUpdateProductDTO.ProducerLineCode);
                }
            }

            UnitsOfMeasure unitOfMeasureXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.UnitOfMeasureCode))
            {
                unitOfMeasureXpo = unitsOfMeasures.FirstOrDefault(x => x.Code == createUpdateProductDTO.UnitOfMeasureCode);
                if (unitOfMeasureXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Unit of Measure", createUpdateProductDTO.UnitOfMeasureCode);
                }
            }

            ProductTypes productTypeXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductTypeCode))
            {
                productTypeXpo = productTypes.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductTypeCode);
                if (productTypeXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Product Type", createUpdateProductDTO.ProductTypeCode);
                }
            }

            ProductGroups productGroupXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductGroupCode))
            {
                productGroupXpo = productGroups.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductGroupCode);
                if (productGroupXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Product Group", createUpdateProductDTO.ProductGroupCode);
                }
            }

            Materials materialsXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.MaterialCode))
            {
                materialsXpo = materials.FirstOrDefault(x => x.Code == createUpdateProductDTO.MaterialCode);
                if (materialsXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Material", createUpdateProductDTO.MaterialCode);
                }
            }

            OriginCountries originCountryXpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.OriginCountryCode))
            {
                originCountryXpo = originCountries.FirstOrDefault(x => x.Code == createUpdateProductDTO.OriginCountryCode);
                if (originCountryXpo == null)
                {
                    utilityService.RaiseEntityNotExists("Origin Country", createUpdateProductDTO.OriginCountryCode);
                }
            }

            // The ten product attribute slots each follow the same exact-code lookup against their
            // own collection.
            ProductAttributes0 productAttribute0Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute0Code))
            {
                productAttribute0Xpo = productAttributes0.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute0Code);
                if (productAttribute0Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes0", createUpdateProductDTO.ProductAttribute0Code);
                }
            }

            ProductAttributes1 productAttribute1Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute1Code))
            {
                productAttribute1Xpo = productAttributes1.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute1Code);
                if (productAttribute1Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes1", createUpdateProductDTO.ProductAttribute1Code);
                }
            }

            ProductAttributes2 productAttribute2Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute2Code))
            {
                productAttribute2Xpo = productAttributes2.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute2Code);
                if (productAttribute2Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes2", createUpdateProductDTO.ProductAttribute2Code);
                }
            }
            ProductAttributes3 productAttribute3Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute3Code))
            {
                productAttribute3Xpo = productAttributes3.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute3Code);
                if (productAttribute3Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes3", createUpdateProductDTO.ProductAttribute3Code);
                }
            }
            ProductAttributes4 productAttribute4Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute4Code))
            {
                productAttribute4Xpo = productAttributes4.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute4Code);
                if (productAttribute4Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes4", createUpdateProductDTO.ProductAttribute4Code);
                }
            }

            ProductAttributes5 productAttribute5Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute5Code))
            {
                productAttribute5Xpo = productAttributes5.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute5Code);
                if (productAttribute5Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes5", createUpdateProductDTO.ProductAttribute5Code);
                }
            }

            ProductAttributes6 productAttribute6Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute6Code))
            {
                productAttribute6Xpo = productAttributes6.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute6Code);
                if (productAttribute6Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes6", createUpdateProductDTO.ProductAttribute6Code);
                }
            }
            ProductAttributes7 productAttribute7Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute7Code))
            {
                productAttribute7Xpo = productAttributes7.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute7Code);
                if (productAttribute7Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes7", createUpdateProductDTO.ProductAttribute7Code);
                }
            }

            ProductAttributes8 productAttribute8Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute8Code))
            {
                productAttribute8Xpo = productAttributes8.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute8Code);
                if (productAttribute8Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes8", createUpdateProductDTO.ProductAttribute8Code);
                }
            }
            ProductAttributes9 productAttribute9Xpo = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.ProductAttribute9Code))
            {
                productAttribute9Xpo = productAttributes9.FirstOrDefault(x => x.Code == createUpdateProductDTO.ProductAttribute9Code);
                if (productAttribute9Xpo == null)
                {
                    utilityService.RaiseEntityNotExists("ProductAttributes9", createUpdateProductDTO.ProductAttribute9Code);
                }
            }

            // This local shadows the field of the same name, so the lookup goes through
            // this.storeBrandCode.
            StoreBrands storeBrandCode = null;
            if (!string.IsNullOrEmpty(createUpdateProductDTO.StoreBrandCode))
            {
                storeBrandCode = this.storeBrandCode.FirstOrDefault(x => x.Code == createUpdateProductDTO.StoreBrandCode);
                if (storeBrandCode == null)
                {
                    utilityService.RaiseEntityNotExists("StoreBrandCode", createUpdateProductDTO.StoreBrandCode);
                }
            }

            // Filled only when the request carries styles, and consumed after the product has been
            // found or created.
            List<TempStyleXpo> tempStyles = new List<TempStyleXpo>();

            if (createUpdateProductDTO.Styles != null)
            {
                // Rejects requests in which two styles share a color, a size and a style
                // attribute. The size key is SizeCode, or SizeName when SizeCode is null. For
                // example, two styles with ColorCode "RED", SizeCode "M" and no attribute throw,
                // naming ("RED", "M").
                StyleDto x = createUpdateProductDTO.Styles.GroupBy(x => new { x.ColorCode, Size = x.SizeCode ?? x.SizeName, x.StyleAttribute }).Where(x => x.Count() > 1).SelectMany(x => x).FirstOrDefault();
                if (x != null)
                {
                    throw new Exception($"Product {createUpdateProductDTO.Code} has duplicate Color and Size ({x.ColorCode}, {x.SizeCode ?? x.SizeName})");
                }

                foreach (StyleDto styleDTO in createUpdateProductDTO.Styles)
                {
                    // Colors are matched by exact code across the whole collection, independent of
                    // size class.
                    Colors color = colors.FirstOrDefault(x => x.Code == styleDTO.ColorCode);
                    if (color == null)
                    {
                        LogHelper.LogError("Error on Product with code: " + createUpdateProductDTO.Code);
                        utilityService.RaiseEntityNotExists("ColorCode", styleDTO.ColorCode);
                    }

                    Sizes size = null;

                    // A non-null SizeCode is matched within the request's size class. An empty
                    // string is rewritten to "-" in the DTO itself before the lookup.
                    if (styleDTO.SizeCode != null)
                    {
                        if (styleDTO.SizeCode == "")
                        {
                            styleDTO.SizeCode = "-";
                        }
                        // The size matches when its size class is the requested one. When
                        // SizeClassCode was not given, sizeClassXpo is null, so a size with no
                        // size class matches, and so does one whose size class has a null code.
                        // For example, SizeCode "" with no SizeClassCode looks for the size coded
                        // "-" with no size class.
                        size = sizes.FirstOrDefault(x => x.Code == styleDTO.SizeCode && (x.SizeClassId?.SizeClassId == sizeClassXpo?.SizeClassId ||
                                                         sizeClassXpo?.Code == null && x.SizeClassId?.Code == null));

                        if (size == null)
                        {
                            LogHelper.LogError("Error on Product with code: " + createUpdateProductDTO.Code);
                            utilityService.RaiseEntityNotExists("SizeCode", sizeClassXpo.Code + "|" + styleDTO.SizeCode);
                        }
                    }
                    else
                    {
                        // Matching by SizeName reads sizeClassXpo.SizeClassId directly, so a style
                        // that supplies only SizeName needs the request to carry a SizeClassCode.
                        size = sizes.FirstOrDefault(x => x.Name == styleDTO.SizeName &&
                                                         x.SizeClassId.SizeClassId == sizeClassXpo.SizeClassId);
                        if (size == null)
                        {
                            throw new Exception($"Cannot find size {styleDTO.SizeName} (in MELRATRA.Sizes.Name) for size class with code {createUpdateProductDTO.SizeClassCode}");
                        }
                    }

                    StyleAttributes styleAttribute = null;

                    // Style attributes are matched by Name. A missing one is created and committed
                    // at once, before the product is saved, so it stays stored even if a later
                    // step throws.
                    if (!string.IsNullOrEmpty(styleDTO.StyleAttribute))
                    {
                        styleAttribute = await unitOfWork.Query<StyleAttributes>().FirstOrDefaultAsync(x => x.Name.Equals(styleDTO.StyleAttribute));
                        if (styleAttribute == null)
                        {
                            styleAttribute = new StyleAttributes(unitOfWork)
                            {
                                Name = styleDTO.StyleAttribute
                            };
                            await unitOfWork.CommitChangesAsync();
                        }
                    }

                    tempStyles.Add(new TempStyleXpo() { color = color, size = size, styleAttribute = styleAttribute, styleDto = styleDTO });
                }

            }

            // Looks up any existing product by Code. The size class guard compares object
            // references and applies only when a size class was given and _canChangeSizeClass is
            // false.
            Products productXpo = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == createUpdateProductDTO.Code);
            //Check if change size is possible
            if (productXpo != null && sizeClassXpo != null && sizeClassXpo != productXpo.SizeClassId && !_canChangeSizeClass)
                throw new Exception($"Cannot change the Size class of the product {productXpo.Code}. SizeClassCode Current {productXpo.SizeClassId.Code} Received {sizeClassXpo.Code}");

            // Returns the product it filled in: the existing one, or a new one when productXpo is
            // null.
            productXpo = await MapCreateUpdateProductDTOToProductXPO(createUpdateProductDTO, subfamilyXpo, vatXpo,
                            sizeClassXpo, seasonXpo, producerLineXpo, unitOfMeasureXpo, productTypeXpo, productGroupXpo,
                            originCountryXpo, productAttribute0Xpo, productAttribute1Xpo, productAttribute2Xpo,
                            productAttribute3Xpo, productAttribute4Xpo, productAttribute5Xpo, productAttribute6Xpo, productAttribute7Xpo,
                            productAttribute8Xpo, productAttribute9Xpo, materialsXpo, productXpo, tempStyles, storeBrandCode);

            if (productXpo == null)
            {
                throw new Exception("Product " + createUpdateProductDTO.ExternalId + " was not updated or created in Ipos");
            }

            // A single commit saves the product, its styles, barcodes and ACQ price detail. After
            // it, the generated ProductId is written back into the caller's DTO, and MapXpoToDto
            // reloads the saved styles.
            await unitOfWork.CommitChangesAsync();
            createUpdateProductDTO.ProductId = productXpo.ProductId;
            return MapXpoToDto(productXpo);
        }

        /// <summary>
        /// Throws when no product has the id. Otherwise it deletes the product and commits
        /// immediately.
        /// </summary>
        public async Task DeleteAsync(string id)
        {
            var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.ProductId == id);
            if (product == null)
            {
                throw new Exception("The Product with the specified ProductId does not exist");
            }

            unitOfWork.Delete(product);
            await unitOfWork.CommitChangesAsync();
        }

        #endregion

        #region ProductRelated


        /// <summary>
        /// Applies the request to productXpo. A new product gets a generated ProductId, defaults
        /// for missing subfamily, VAT, size class and season, and fixed starting flags. Every call
        /// then applies the fields that are set on both insert and update, writes the styles, and
        /// writes the ACQ price when one is given.
        /// </summary>
        public async Task<Products> MapCreateUpdateProductDTOToProductXPO(CreateUpdateProductDto createUpdateProductDTO, ProductSubfamilies subfamilyXpo, Vats vatXpo,
            SizeClasses sizeClassXpo, Seasons seasonXpo, ProducerLines producerLineXpo, UnitsOfMeasure unitOfMeasureXpo, ProductTypes productTypeXpo, ProductGroups productGroupXpo,
            OriginCountries originCountryXpo, ProductAttributes0 productAttribute0Xpo, ProductAttributes1 productAttribute1Xpo, ProductAttributes2 productAttribute2Xpo,
            ProductAttributes3 productAttribute3Xpo, ProductAttributes4 productAttribute4Xpo, ProductAttributes5 productAttribute5Xpo, ProductAttributes6 productAttribute6Xpo,
            ProductAttributes7 productAttribute7Xpo, ProductAttributes8 productAttribute8Xpo, ProductAttributes9 productAttribute9Xpo,
            Materials materialsXpo, Products productXpo, List<TempStyleXpo> tempStyles, StoreBrands storeBrandxpo)
        {
            //Values for insert
            if (productXpo == null)
            {
                productXpo = new Products(unitOfWork);
                // The id comes from a stored procedure at mapping time, before anything is
                // committed.
                productXpo.ProductId = GenerateProductId();
                productXpo.ExternalCode = createUpdateProductDTO.ExternalId;
                productXpo.ProductSubfamilyId = subfamilyXpo ?? this.defaultProductSubfamily;
                productXpo.VatId = vatXpo ?? this.defaultVat;
                productXpo.SizeClassId = sizeClassXpo ?? this.defaultSizeClass;
                productXpo.SeasonId = seasonXpo ?? this.defaultSeason;
                // CreateTime falls back to the current local time when the request gives none.
                productXpo.CreateTime = createUpdateProductDTO.CreateTime ?? DateTime.Now;
                productXpo.IsPosSaleEnabled = true;
                productXpo.IsWorkOrderSaleEnabled = true;
                productXpo.IsDiscountEnabled = true;
                productXpo.IsEcommerceEnabled = false;
                productXpo.IsManualVoucher = false;
                // WeightInGrams and ExternalCode are written only on insert, so an update never
                // changes them.
                productXpo.WeightInGrams = createUpdateProductDTO.WeightInGrams;
                productXpo.IsReorderable = true;
                productXpo.IsReplenishable = true;
                productXpo.IsSyncEnabled = true;
                productXpo.HasSerialNumber = false;
                productXpo.MedicalDevice = false;


            }
            //Values for update and insert
            productXpo.IsPriceChangeRequired = createUpdateProductDTO.IsPriceChangeRequired;
            // Code is always overwritten, which keeps the product matchable by the same Code on
            // the next upsert.
            productXpo.Code = createUpdateProductDTO.Code;
            // An empty or null Name never clears an existing name.
            if (!string.IsNullOrEmpty(createUpdateProductDTO.Name)) { productXpo.Name = createUpdateProductDTO.Name; };
            productXpo.DisableTime = createUpdateProductDTO.DisableTime;
            productXpo.EnableTime = createUpdateProductDTO.EnableTime;
            // A null flag in the request means true, even on update. For example, an existing
            // product with IsRefundable false becomes refundable again if the request omits
            // IsRefundable.
            productXpo.IsInventoriable = createUpdateProductDTO.IsInventoriable ?? true;
            productXpo.IsOutOfStockSaleEnabled = createUpdateProductDTO.IsOutOfStockSaleEnabled ?? true;
            productXpo.IsRefundable = createUpdateProductDTO.IsRefundable ?? true;
            // Resolved references replace the stored ones only when present, so omitted codes keep
            // the current values on update.
            if (subfamilyXpo != null) { productXpo.ProductSubfamilyId = subfamilyXpo; }
            if (vatXpo != null) { productXpo.VatId = vatXpo; }
            if (sizeClassXpo != null) { productXpo.SizeClassId = sizeClassXpo; }
            if (seasonXpo != null) { productXpo.SeasonId = seasonXpo; }
            if (producerLineXpo != null) { productXpo.ProducerLineId = producerLineXpo; }
            if (productTypeXpo != null) { productXpo.ProductTypeId = productTypeXpo; }
            if (productGroupXpo != null) { productXpo.ProductGroupId = productGroupXpo; }
            if (originCountryXpo != null) { productXpo.OriginCountryId = originCountryXpo; }
            if (productAttribute0Xpo != null) { productXpo.Attribute0Id = productAttribute0Xpo; }
            if (productAttribute1Xpo != null) { productXpo.Attribute1Id = productAttribute1Xpo; }
            if (productAttribute2Xpo != null) { productXpo.Attribute2Id = productAttribute2Xpo; }
            if (productAttribute3Xpo != null) { productXpo.Attribute3Id = productAttribute3Xpo; }
            if (productAttribute4Xpo != null) { productXpo.Attribute4Id = productAttribute4Xpo; }
            if (productAttribute5Xpo != null) { productXpo.Attribute5Id = productAttribute5Xpo; }
            if (productAttribute6Xpo != null) { productXpo.Attribute6Id = productAttribute6Xpo; }
            if (productAttribute7Xpo != null) { productXpo.Attribute7Id = productAttribute7Xpo; }
            if (productAttribute8Xpo != null) { productXpo.Attribute8Id = productAttribute8Xpo; }
            if (productAttribute9Xpo != null) { productXpo.Attribute9Id = productAttribute9Xpo; }
            if (storeBrandxpo != null) { productXpo.StoreBrandId = storeBrandxpo; }
            if (unitOfMeasureXpo != null) { productXpo.UnitOfMeasureId = unitOfMeasureXpo; }
            if (materialsXpo != null) { productXpo.MaterialId = materialsXpo; }
            // IsPosSaleEnabled changes only when the request sets it. Otherwise the insert default
            // true, or the stored value, remains.
            if (createUpdateProductDTO.IsPosSaleEnabled.HasValue) productXpo.IsPosSaleEnabled = createUpdateProductDTO.IsPosSaleEnabled.Value;


            // When no styles are sent, the auto style uses the product's ExternalId as its
            // external code and takes the product-level Barcodes. When _autoGenerateStyle is
            // false, the styles are left untouched.
            if (createUpdateProductDTO.Styles == null || createUpdateProductDTO.Styles.Count == 0)
            {
                if (_autoGenerateStyle)
                {
                    _ = await CreateUpdateStyleAsync(createUpdateProductDTO.ExternalId, productXpo, this.defaultColor, this.defaultSize, null, barcodes: createUpdateProductDTO.Barcodes, styleCode: null);
                }
            }
            else
            {
                // Each validated style is created or updated in request order, using its own
                // external id, barcodes and style code.
                foreach (var tempStyle in tempStyles)
                {
                    _ = await CreateUpdateStyleAsync(tempStyle.styleDto.ExternalId, productXpo, tempStyle.color, tempStyle.size,
                        tempStyle.styleAttribute, barcodes: tempStyle.styleDto.Barcodes, styleCode: tempStyle.styleDto.StyleCode);
                }
            }

            if (createUpdateProductDTO.ACQPrice != null)
            {
                // Finds the existing detail row for the ACQ price list and this product by
                // criteria, and creates one only when none exists, so repeated upserts update a
                // single row.
                PriceListsDetails priceListDetail = (PriceListsDetails)unitOfWork.FindObject(typeof(PriceListsDetails), CriteriaOperator.Parse("PriceListId=? AND ProductId=?", defaultACQPriceList, productXpo));
                if (priceListDetail == null)
                {
                    priceListDetail = new PriceListsDetails(unitOfWork)
                    {
                        ProductId = productXpo,
                        PriceListId = defaultACQPriceList
                    };
                }
                // Math.Round with two digits uses its default midpoint rounding to even. Any
                // discount on this detail is reset to 0.
                priceListDetail.Price = Math.Round(createUpdateProductDTO.ACQPrice.Value, 2);
                priceListDetail.Discount = 0;
            }

            // HasLotNumber is written only when provided. On insert the product otherwise keeps
            // whatever its constructor set.
            if (createUpdateProductDTO.HasLotNumber != null)
            {
                productXpo.HasLotNumber = createUpdateProductDTO.HasLotNumber.Value;
            }
            // These run after the insert block and override its defaults. A null value in the
            // request means true, and IsOutOfStockSaleEnabled gets the same value it was given
            // above.
            productXpo.IsReorderable = createUpdateProductDTO.IsReordable ?? true;
            productXpo.IsReplenishable = createUpdateProductDTO.IsReplenishable ?? true;
            productXpo.IsOutOfStockSaleEnabled = createUpdateProductDTO.IsOutOfStockSaleEnabled ?? true;

            return productXpo;
        }

        /// <summary>
        /// Calls the stored procedure with a string output parameter and reads the id from the
        /// second result set, first row, second value. A null there throws instead of returning.
        /// </summary>
        public string GenerateProductId()
        {
            var parameter = new SprocParameter { Direction = SprocParameterDirection.Output, ParameterName = "@ProductId", DbType = DBColumnType.String, Size = sizeof(int) };

            var result = (string)((object[])unitOfWork.ExecuteSprocParametrized("MELRATRAProductsGetNextProductId", parameter).ResultSet[1].Rows[0].Values)[1];
            if (result == null)
            {
                throw new Exception("Cannot generate ProductId");
            }

            return result;
        }

        /// <summary>
        /// Finds the style to update by its external code when one is given, otherwise by product,
        /// size and color, and by attribute too when one is given. If none is found it creates a
        /// new one. All key fields are then overwritten, so a style found by external code is
        /// reassigned to this product, color and size.
        /// </summary>
        public async Task<Styles> CreateUpdateStyleAsync(string styleExternalId, Products product, Colors color, Sizes size, StyleAttributes styleAttribute, IList<StyleBarcodeDto> barcodes, string styleCode)
        {
            Styles style;
            if (!string.IsNullOrEmpty(styleExternalId))
            {
                style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ExternalCode == styleExternalId);
            }
            else
            {
                var query = unitOfWork.Query<Styles>().Where(x => x.SizeId.SizeId == size.SizeId && x.ColorId.ColorId == color.ColorId && x.ProductId.ProductId == product.ProductId);
                if (styleAttribute != null)
                {
                    query = query.Where(x => x.AttributeId == styleAttribute.AttributeId);
                }
                style = await query.FirstOrDefaultAsync();
            }

            if (style == null)
            {
                style = new Styles(unitOfWork);
            }

            style.ProductId = product;
            // Code and ExternalCode are always replaced, so a null styleCode or external id clears
            // the stored one.
            style.Code = styleCode;
            style.ExternalCode = styleExternalId;
            style.ColorId = color;
            style.SizeId = size;
            // Without a style attribute the style gets attribute id 1.
            if (styleAttribute != null)
            {
                style.AttributeId = styleAttribute.AttributeId;
            }
            else
            {
                style.AttributeId = 1;
            }

            //Barcodes
            if (barcodes != null)
            {
                // Each barcode is looked up by its value across all styles. An existing barcode is
                // moved onto this style, and a missing one is created. Every barcode is enabled
                // and typed with defaultBarcodeType, and its IsDefault comes from the request.
                foreach (var apiBarcode in barcodes)
                {
                    StyleBarcodes xpoBarcode = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == apiBarcode.Barcode);
                    if (xpoBarcode == null)
                    {
                        xpoBarcode = new StyleBarcodes(unitOfWork);
                    }

                    xpoBarcode.Barcode = apiBarcode.Barcode;
                    xpoBarcode.BarcodeTypeId = this.defaultBarcodeType;
                    xpoBarcode.IsDefault = apiBarcode.IsDefault;
                    xpoBarcode.StyleId = style;
                    xpoBarcode.IsEnabled = true;
                    xpoBarcode.SeasonId = apiBarcode.Lot ?? apiBarcode.Lot;
                }
            }
            return style;
        }


        /// <summary>
        /// Resolves a style in stages. A known barcode wins. Otherwise the product is found by
        /// code, then the style by color and size codes when both are given, or else by
        /// defaultColor and defaultSize. If that still finds nothing, it takes the first style in
        /// the product's collection.
        /// </summary>
        public async Task<Styles> GetStyleAsync(string barcode, string productCode, string colorCode, string sizeCode)
        {
            Styles style = null;
            if (barcode != null)
            {
                style = (await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == barcode))?.StyleId;
            }

            if (style == null)
            {
                Products product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == productCode);
                if (product == null)
                {
                    utilityService.RaiseEntityNotExists("Product", productCode);
                }
                if (colorCode != null && sizeCode != null)
                {
                    // Sizes here are matched by code alone, across all size classes, so the first
                    // size with that code is used.
                    var size = await unitOfWork.Query<Sizes>().FirstOrDefaultAsync(x => x.Code == sizeCode);
                    if (size == null)
                    {
                        utilityService.RaiseEntityNotExists("Size", sizeCode);
                    }

                    var color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.Code == colorCode);
                    if (color == null)
                    {
                        utilityService.RaiseEntityNotExists("Color", colorCode);
                    }

                    style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ProductId == product && x.SizeId == size && x.ColorId == color);
                }
                else
                {
                    style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ProductId == product && x.SizeId == this.defaultSize && x.ColorId == this.defaultColor);
                    if (style == null)
                    {
                        style = product.StylesCollection[0];
                    }
                }
                // Reports the combined product, color and size codes when no style could be
                // resolved, for example "P1+RED+M".
                if (style == null)
                {
                    utilityService.RaiseEntityNotExists("Product.Code+Color.Code+Size.Code", productCode + "+" + colorCode + "+" + sizeCode);
                }
            }

            return style;
        }
        #endregion
    }
}
