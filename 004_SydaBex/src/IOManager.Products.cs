/*
 * Moves product data between the XPO database and DTOs in both directions. GetProducts and
 * GetPurchaseOrders export rows whose ModifyTime lies strictly inside a time window, flattening
 * related styles, barcodes and order lines into DTO lists. SaveColorsInDB upserts colors by code
 * and commits at once. CreateOrUpdateProduct first checks every supplied lookup code against
 * preloaded collections held as fields, then finds or creates the product by ExternalCode, applies
 * the lookups, writes its styles and barcodes through CreateOrUpdateStyle and optionally its
 * purchase price, leaving the commit to the caller. All of these share the same unitOfWork field.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;

namespace SydaBex
{
    public partial class IOManager
    {
        /// <summary>
        /// Get all products that have been added/changed between the two dates specified as parameters.
        /// </summary>
        /// <param name="updateAfter">Products updated after this date.</param>
        /// <param name="updateBefore">Products updated before this date.</param>
        /// <returns>List of products to be exported.</returns>
        public List<ProductDto> GetProducts(DateTime updateAfter, DateTime updateBefore)
        {
            var productsOutDto = new List<ProductDto>();
            // Both bounds are exclusive: a product whose ModifyTime equals updateAfter or
            // updateBefore is left out, so consecutive windows should share their boundary value
            // to avoid gaps.
            var products = new XPQuery<Products>(unitOfWork)
                .Where(x => x.ModifyTime > updateAfter
                    && x.ModifyTime < updateBefore);
            foreach (var product in products)
            {
                var productDto = new ProductDto
                {
                    ProductId = product.ProductId,
                    ExternalId = product.Code,
                    Name = product.Name,
                    ProductSubfamilyId = product.ProductSubfamilyId.ProductSubfamilyId,
                    ProductSubfamilyCode = product.ProductSubfamilyId.Code,
                    ProducerLineId = product.ProducerLineId?.ProducerLineId,
                    UnitOfMeasureId = product.UnitOfMeasureId?.UnitOfMeasureId,
                    UnitOfMeasureCode = product.UnitOfMeasureId?.Code,
                    WeightInGrams = product.WeightInGrams.HasValue ? (decimal?)product.WeightInGrams : null,
                    ReorderLotSizeMultiplier = product.ReorderLotSizeMultiplier,
                    VolumeInCm3 = product.VolumeInCm3.HasValue ? (decimal?)product.VolumeInCm3 : null,
                    CreateTime = product.CreateTime,
                    UpdateTime = product.ModifyTime,
                    Styles = new List<StylesOutDto>()
                };
                foreach (var style in product.StylesCollection)
                {
                    var styleDto = new StylesOutDto
                    {
                        StyleId = style.StyleId,
                        Color = style.ColorId.Name,
                        Size = style.SizeId.Code
                    };
                    // Only the first barcode flagged IsDefault is exported; if none is flagged,
                    // Barcode is left unset and the style is still added.
                    var defaultBarcode = style.StyleBarcodesCollection.FirstOrDefault(x => x.IsDefault == true);
                    if (defaultBarcode != null)
                    {
                        styleDto.Barcode = defaultBarcode.Barcode;
                    }
                    productDto.Styles.Add(styleDto);
                }
                productsOutDto.Add(productDto);
            }
            return productsOutDto;
        }

        /// <summary>
        /// Get all PurchaseOrder that have been added/changed between the two dates specified as parameters.
        /// </summary>
        /// <param name="updateAfter">Purchase orders updated after this date.</param>
        /// <param name="updateBefore">Purchase orders updated before this date.</param>
        /// <returns>List of PurchaseOrder to be exported.</returns>
        public List<PurchaseOrderDto> GetPurchaseOrders(DateTime updateAfter, DateTime updateBefore)
        {
            var purchaseOrderOutDto = new List<PurchaseOrderDto>();
            var purchaseOrders = new XPQuery<PurchaseOrders>(unitOfWork)
               .Where(x => x.ModifyTime > updateAfter
                   && x.ModifyTime < updateBefore);

            foreach (var purchaseOrder in purchaseOrders)
            {
                // DeliveryStartDate.Value throws InvalidOperationException when the order has no
                // delivery start date, which aborts the whole export.
                PurchaseOrderDto purchaseOrderDto = new()
                {
                    PurchaseOrderId = purchaseOrder.PurchaseOrderGuid,
                    OrderDate = purchaseOrder.DeliveryStartDate.Value,
                    CreateDate = purchaseOrder.CreateTime,
                    OrderNumber = purchaseOrder.PurchaseOrderId,
                    SupplierCode = purchaseOrder.SupplierId.Code,
                    PurchaseOrdersDetails = new List<PurchaseOrderRowDto>(),
                };

                foreach (var item in purchaseOrder.PurchaseOrderProductsCollection)
                {
                    PurchaseOrderRowDto purchaseOrderRowDto = new()
                    {
                        Quantity = item.Quantity,
                        RowNumber = item.PurchaseOrderProductId,
                        ProductCode = item.ProductId.Code,
                    };

                    // FindObject returns a single style for the product, so for products with
                    // several styles only that one style and one of its barcodes are exported; the
                    // barcode query does not filter on IsDefault.
                    var style = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("ProductId=?", item.ProductId.ProductId));
                    if (style != null)
                    {
                        purchaseOrderRowDto.ProductCode = style.ProductId.Code;
                        var styleBarcode = unitOfWork.FindObject<StyleBarcodes>(CriteriaOperator.Parse("StyleId=?", style.StyleId));
                        if (styleBarcode != null)
                        {
                            purchaseOrderRowDto.Barcode = styleBarcode.Barcode;
                        }
                    }
                    purchaseOrderDto.PurchaseOrdersDetails.Add(purchaseOrderRowDto);
                }
                purchaseOrderOutDto.Add(purchaseOrderDto);
            }
            return purchaseOrderOutDto;
        }

        /// <summary>
        /// Upserts colors by matching each ColorDto.ExternalId to Colors.Code, overwriting Name and
        /// the color group each time, then commits everything in one CommitChangesAsync call.
        /// </summary>
        public async Task SaveColorsInDB(IList<ColorDto> apiColors)
        {
            // Loads the existing colors once through the shared unitOfWork; each incoming color is
            // matched against this collection in memory.
            XPCollection<Colors> dbColors = new(unitOfWork);

            foreach (ColorDto apiColor in apiColors)
            {
                // find IPOS color matching with API color, otherwise create a new one
                Colors dbColor = dbColors.FirstOrDefault(x => x.Code == apiColor.ExternalId);
                if (dbColor == null)
                    dbColor = new(unitOfWork);

                dbColor.Code = apiColor.ExternalId;
                dbColor.Name = apiColor.Name;
                // If no ColorGroups row has the given code, FindObject yields null and the color's
                // group is cleared rather than reported.
                dbColor.ColorGroupId = unitOfWork.FindObject<ColorGroups>(CriteriaOperator.Parse("Code = ?", apiColor.ColorGrupCode));
            }
            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Create or update product passed as parameter.
        /// The method has transactional behavior and does not employ the saving of changes, so the Unit Of Work
        /// in which CreateOrUpdateProduct is called needs to handle rollback and saving of changes after.
        /// </summary>
        /// <param name="apiProduct">New or update product data.</param>
        private void CreateOrUpdateProduct(CreateUpdateProductDto apiProduct)
        {
            // Each lookup code follows the same rule: an empty or null code is skipped and the
            // field keeps its current or default value, while a non-empty code with no match in
            // the preloaded collection is passed to RaiseEntityNotExists with an entity label and
            // the code.
            ProductSubfamilies subfamily = null;
            if (!string.IsNullOrEmpty(apiProduct.SubfamilyCode))
            {
                subfamily = productSubfamilies.FirstOrDefault(x => x.Code == apiProduct.SubfamilyCode);
                if (subfamily == null)
                    RaiseEntityNotExists("Subfamily", apiProduct.SubfamilyCode);
            }

            Vats vat = null;
            if (!string.IsNullOrEmpty(apiProduct.VatCode))
            {
                vat = vats.FirstOrDefault(x => x.ExternalCode == apiProduct.VatCode);
                if (vat == null)
                    RaiseEntityNotExists("Vats", apiProduct.VatCode);
            }

            SizeClasses sizeClass = null;
            if (!string.IsNullOrEmpty(apiProduct.SizeClassCode))
            {
                sizeClass = sizeClasses.FirstOrDefault(x => x.Code == apiProduct.SizeClassCode);
                if (sizeClass == null)
                    RaiseEntityNotExists("SizeClass", apiProduct.SizeClassCode);
            }

            Seasons season = null;
            if (!string.IsNullOrEmpty(apiProduct.SeasonCode))
            {
                season = seasons.FirstOrDefault(x => x.Code == apiProduct.SeasonCode);
                if (season == null)
                    RaiseEntityNotExists("Season", apiProduct.SeasonCode);
            }

            ProducerLines producerLine = null;
            if (!string.IsNullOrEmpty(apiProduct.ProducerLineCode))
            {
                producerLine = producerLines.FirstOrDefault(x => x.Code == apiProduct.ProducerLineCode);
                if (producerLine == null)
                    RaiseEntityNotExists("Producer Line", apiProduct.ProducerLineCode);
            }

            UnitsOfMeasure unitOfMeasure = null;
            if (!string.IsNullOrEmpty(apiProduct.UnitOfMeasureCode))
            {
                unitOfMeasure = unitsOfMeasures.FirstOrDefault(x => x.Code == apiProduct.UnitOfMeasureCode);
                if (unitOfMeasure == null)
                    RaiseEntityNotExists("Unit of Measure", apiProduct.UnitOfMeasureCode);
            }

            ProductTypes productType = null;
            if (!string.IsNullOrEmpty(apiProduct.ProductTypeCode))
            {
                productType = productTypes.FirstOrDefault(x => x.Code == apiProduct.ProductTypeCode);
                if (productType == null)
                    RaiseEntityNotExists("Product Type", apiProduct.ProductTypeCode);
            }

            ProductGroups productGroup = null;
            if (!string.IsNullOrEmpty(apiProduct.ProductGroupCode))
            {
                productGroup = productGroups.FirstOrDefault(x => x.Code == apiProduct.ProductGroupCode);
                if (productGroup == null)
                    RaiseEntityNotExists("Product Group", apiProduct.ProductGroupCode);
            }

            ProductAttributes1 attribute1 = null;
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute1Code))
            {
                attribute1 = productAttributes1.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute1Code);
                if (attribute1 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes1), apiProduct.ProductAttribute1Code);
            }
            // Attributes 2 to 5 and 7 to 9 are only looked up here to report an unknown code; the
            // found objects are not assigned to the product further down.
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute2Code))
            {
                var attribute2 = productAttributes2.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute2Code);
                if (attribute2 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes2), apiProduct.ProductAttribute2Code);
            }
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute3Code))
            {
                var attribute3 = productAttributes3.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute3Code);
                if (attribute3 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes3), apiProduct.ProductAttribute3Code);
            }
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute4Code))
            {
                var attribute4 = productAttributes4.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute4Code);
                if (attribute4 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes4), apiProduct.ProductAttribute4Code);
            }
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute5Code))
            {
                var attribute5 = productAttributes5.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute5Code);
                if (attribute5 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes5), apiProduct.ProductAttribute5Code);
            }
            ProductAttributes6 attribute6 = null;
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute6Code))
            {
                attribute6 = productAttributes6.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute6Code);
                if (attribute6 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes6), apiProduct.ProductAttribute6Code);
            }
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute7Code))
            {
                var attribute7 = productAttributes7.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute7Code);
                if (attribute7 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes7), apiProduct.ProductAttribute7Code);
            }
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute8Code))
            {
                var attribute8 = productAttributes8.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute8Code);
                if (attribute8 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes8), apiProduct.ProductAttribute8Code);
            }
            if (!string.IsNullOrEmpty(apiProduct.ProductAttribute9Code))
            {
                var attribute9 = productAttributes9.FirstOrDefault(x => x.Code == apiProduct.ProductAttribute9Code);
                if (attribute9 == null)
                    RaiseEntityNotExists(nameof(ProductAttributes9), apiProduct.ProductAttribute9Code);
            }

            // The product is matched on ExternalCode, so the same ExternalId always updates the
            // same row; only when no row matches is a new one built with a generated ProductId.
            Products dbProduct = unitOfWork.FindObject<Products>(CriteriaOperator.Parse("ExternalCode=?", apiProduct.ExternalId));
            if (dbProduct == null)
            {
                // New products start from the default subfamily, VAT, size class and season, which
                // the resolved lookups below override when given. The flags set here, including
                // IsOutOfStockSaleEnabled, are written only on creation and never changed for an
                // existing product.
                dbProduct = new Products(unitOfWork)
                {
                    ProductId = GenerateProductId(),
                    ExternalCode = apiProduct.ExternalId,
                    ProductSubfamilyId = defaultProductSubfamily,
                    VatId = defaultVat,
                    SizeClassId = defaultSizeClass,
                    SeasonId = defaultSeason,
                    CreateTime = apiProduct.CreateTime ?? DateTime.Now,
                    IsPosSaleEnabled = true,
                    IsWorkOrderSaleEnabled = true,
                    IsDiscountEnabled = true,
                    IsEcommerceEnabled = false,
                    IsManualVoucher = false,
                    IsOutOfStockSaleEnabled = apiProduct.IsOutOfStockSaleEnabled ?? true,
                    IsSyncEnabled = true,
                    HasLotNumber = false,
                    HasSerialNumber = false,
                    MedicalDevice = false
                };
            }

            // These three fields are always overwritten, even with null from the DTO, unlike the
            // lookups below, which change only when a code was supplied and resolved.
            dbProduct.IsPriceChangeRequired = apiProduct.IsPriceChangeRequired;
            dbProduct.Code = apiProduct.Code;
            dbProduct.Name = apiProduct.Name;

            if (subfamily != null)
                dbProduct.ProductSubfamilyId = subfamily;
            if (vat != null)
                dbProduct.VatId = vat;
            if (sizeClass != null)
                dbProduct.SizeClassId = sizeClass;
            if (season != null)
                dbProduct.SeasonId = season;
            if (producerLine != null)
                dbProduct.ProducerLineId = producerLine;
            if (productType != null)
                dbProduct.ProductTypeId = productType;
            if (productGroup != null)
                dbProduct.ProductGroupId = productGroup;
            if (attribute1 != null)
                dbProduct.Attribute1Id = attribute1;
            if (attribute6 != null)
                dbProduct.Attribute6Id = attribute6;
            if (unitOfMeasure != null)
                dbProduct.UnitOfMeasureId = unitOfMeasure;

            // If there are no styles in the product, then create a default style
            if (apiProduct.Styles == null || apiProduct.Styles.Count == 0)
            {
                // The single default style reuses the product's ExternalId as its key, with
                // defaultColor, defaultSize and the product-level barcodes, so re-importing a
                // product without styles updates the same style.
                CreateOrUpdateStyle(apiProduct.ExternalId, dbProduct, defaultColor, defaultSize, apiProduct.Barcodes);
            }
            else
            {
                foreach (var style in apiProduct.Styles)
                {
                    // Color is looked up in the database on each style rather than in a preloaded
                    // collection; an unknown code is reported under the label "ColorCode", which
                    // is what nameof yields.
                    var color = unitOfWork.FindObject<Colors>(CriteriaOperator.Parse("Code=?", style.ColorCode));
                    if (color == null)
                        RaiseEntityNotExists(nameof(style.ColorCode), style.ColorCode);

                    Sizes size = null;
                    // SizeCode can be null (field c.Size if NULL)
                    if (style.SizeCode != null)
                    {
                        // An empty SizeCode is written back into the DTO as "-" and looked up
                        // under that code.
                        if (style.SizeCode == "") style.SizeCode = "-";
                        size = unitOfWork.FindObject<Sizes>(CriteriaOperator.Parse("Code=?", style.SizeCode));
                        if (size == null)
                            RaiseEntityNotExists(nameof(style.SizeCode), style.SizeCode);
                    }
                    else
                    {
                        // With no SizeCode, the size is found by name within the size class whose
                        // code the product carries; for example SizeName "M" with SizeClassCode
                        // "EU" matches only a size named "M" in class "EU". If SizeClassCode is
                        // empty, this criterion compares against null.
                        size = unitOfWork.FindObject<Sizes>(CriteriaOperator.Parse("Name=? AND SizeClassId.Code = ?", style.SizeName, apiProduct.SizeClassCode));
                        if (size == null)
                            throw new Exception($"Cannot find size {style.SizeName} (in MELRATRA.Sizes.Name) for size class with code {apiProduct.SizeClassCode}");
                    }
                    CreateOrUpdateStyle(style.ExternalId, dbProduct, color, size, style.Barcodes, style.StyleCode);
                }
            }

            if (apiProduct.ACQPrice != null)
            {
                // The price row is keyed by the default ACQ price list and the product, so one row
                // per product is reused on every import.
                PriceListsDetails dbProductPrice = unitOfWork.FindObject<PriceListsDetails>(CriteriaOperator.Parse("PriceListId=? AND ProductId=?", defaultACQPriceList, dbProduct));
                if (dbProductPrice == null)
                    dbProductPrice = new(unitOfWork) { ProductId = dbProduct, PriceListId = defaultACQPriceList };
                // Math.Round rounds midpoints to even, so 2.125 becomes 2.12 and 2.135 becomes
                // 2.14; any discount is reset to 0 on each update.
                dbProductPrice.Price = Math.Round(apiProduct.ACQPrice.Value, 2);
                dbProductPrice.Discount = 0;
            }
        }

        /// <summary>
        /// Create or update style.
        /// </summary>
        /// <param name="externalId">Style external ID.</param>
        /// <param name="product">The parent product.</param>
        /// <param name="color">The style color.</param>
        /// <param name="size">The style size.</param>
        /// <param name="barcodes">List of style barcodes.</param>
        /// <param name="code">An optional code.</param>
        /// <returns>The created style.</returns>
        private Styles CreateOrUpdateStyle(string externalId, Products product, Colors color, Sizes size, IList<StyleBarcodeDto> barcodes, string code = null)
        {
            Styles dbStyle = unitOfWork.FindObject<Styles>(CriteriaOperator.Parse("Code=?", externalId));

            if (dbStyle == null)
                dbStyle = new(unitOfWork);

            dbStyle.ProductId = product;
            // Code is overwritten on every call, so the default-style path, which passes no code,
            // sets it to null.
            dbStyle.Code = code;
            dbStyle.ExternalCode = externalId;
            dbStyle.ColorId = color;
            dbStyle.SizeId = size;
            dbStyle.AttributeId = 1;

            if (barcodes != null)
            {
                foreach (var styleBarcode in barcodes)
                {
                    // Barcodes are fetched by primary key, so a barcode already linked to another
                    // style is moved to this one; barcodes of the style that are absent from the
                    // list are left as they are.
                    StyleBarcodes dbStyleBarcode = unitOfWork.GetObjectByKey<StyleBarcodes>(styleBarcode.Barcode);
                    if (dbStyleBarcode == null)
                        dbStyleBarcode = new(unitOfWork);

                    dbStyleBarcode.Barcode = styleBarcode.Barcode;
                    // Every written barcode gets the default barcode type and is enabled, and its
                    // IsDefault flag follows the DTO, so several or none may end up flagged.
                    dbStyleBarcode.BarcodeTypeId = defaultBarcodeType;
                    dbStyleBarcode.IsDefault = styleBarcode.IsDefault;
                    dbStyleBarcode.StyleId = dbStyle;

                    dbStyleBarcode.IsEnabled = true;
                }
            }

            // The returned style is ignored by CreateOrUpdateProduct; changes stay pending in
            // unitOfWork until the caller commits.
            return dbStyle;
        }
    }
}
