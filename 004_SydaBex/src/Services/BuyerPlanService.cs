/*
 * Creates, updates and reads buyer plans and their product lines through one XPO unit of work,
 * turning codes in the DTOs into reference rows and turning saved rows back into DTOs. Saving a
 * plan validates the DTO, resolves each supplied code to its lookup row, loads or creates the
 * plan, copies the fields, commits and maps the result. Saving a product works the same way and
 * also rebuilds its child rows: images and sizes are deleted and inserted again, styles and
 * details are deleted, and colors are merged by code. Every query, new row and delete goes through
 * the inherited unitOfWork, so changes reach the database only when CommitChangesAsync runs at the
 * end of each save method.
 */
using DevExpress.Xpo;
using Microsoft.AspNetCore.Http.Features;
using NLog;
using I = ZalleVel;
using ZalleVel.MELRATRA;
using SydaBex.Helpers;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using MimeKit.Encodings;
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using PO = SydaBex.Models.InterfaceModels.PurchaseOrderUpdate;

namespace SydaBex.Services
{
    /// <summary>
    /// Service built on BaseService; the unitOfWork every method here reads from, adds to and
    /// commits is the one handed to the base constructor.
    /// </summary>
    public class BuyerPlanService : BaseService
    {
        /// <summary>
        /// The given unit of work is the one instance shared by every query, new row and commit in
        /// this class, including the helper services the plan mapper creates.
        /// </summary>
        public BuyerPlanService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
        /// <summary>
        /// Checks only the required fields, before any database lookup, and stops at the first
        /// failure with an AppException carrying a code and a message. The order is Supplier
        /// present, then Name not null, empty or whitespace, then Season present, so the save
        /// method can dereference dto.Supplier and dto.Season without further checks.
        /// </summary>
        private void ValidateBuyerPlan(BuyerPlanDto dto)
        {
            if (dto.Supplier == null)
            {
                throw new AppException(
                    "ERR_COMPANYCODE_REQUIRED",
                    "CompanyCode is required.");
            }

            if (string.IsNullOrWhiteSpace(dto.Name))
            {
                throw new AppException(
                    "ERR_NAME_REQUIRED",
                    "Name is required.");
            }

            if (dto.Season == null )
            {
                throw new AppException(
                    "ERR_DELIVERY_DATES",
                    "Season cannot be before DeliveryStartDate.");
            }
        }

        /// <summary>
        /// Upserts a buyer plan: a null, zero or negative BuyerPlanId, or an id that matches no
        /// row, creates a new plan; a matching id updates that plan. Every code in the DTO is
        /// resolved before the entity is touched, so a bad code throws without leaving half-applied
        /// changes in the unit of work.
        /// </summary>
        public async Task<BuyerPlanDto> CreateUpdateBuyerPlanAsync(BuyerPlanDto dto)
        {
            // A null DTO is rejected with ArgumentException rather than the AppException used for
            // field errors.
            if (dto == null)
                throw new ArgumentException("BuyerPlanDto cannot be null");

            ValidateBuyerPlan(dto);

            // The plan's company is looked up from dto.Supplier.Code and is mandatory; an unknown
            // code throws ERR_COMPANY_NOTFOUND.
            var company = await unitOfWork.Query<I.MELRATRA.Companies>()
                .FirstOrDefaultAsync(x => x.Code == dto.Supplier.Code);

            if (company == null)
                throw new AppException(
                    "ERR_COMPANY_NOTFOUND",
                    $"CompanyCode '{dto.Supplier.Code}' not found.");

            // The separate supplier comes from SupplierCode; a blank code leaves it null, which
            // clears SupplierId on an existing plan when the fields are copied below.
            I.MELRATRA.Companies supplier = null;
            if (!string.IsNullOrWhiteSpace(dto.SupplierCode))
            {
                supplier = await unitOfWork.Query<I.MELRATRA.Companies>()
                    .FirstOrDefaultAsync(x => x.Code == dto.SupplierCode);

                if (supplier == null)
                    throw new AppException(
                        "ERR_SUPPLIER_NOTFOUND",
                        $"SupplierCode '{dto.SupplierCode}' not found.");
            }
            I.MELRATRA.Seasons season = null;
            // Validation has already rejected a null Season, so this lookup always runs, matching
            // the DTO's ExternalId against the Seasons Code column.
            if (dto.Season != null)
            {
                season = await unitOfWork.Query<I.MELRATRA.Seasons>()
                    .FirstOrDefaultAsync(x => x.Code == dto.Season.ExternalId);

                if (season == null)
                    throw new AppException(
                        "ERR_SEASON_NOTFOUND",
                        $"SeasonCode '{dto.Season.ExternalId}' not found.");
            }

            // Each remaining lookup follows the same rule: a blank code yields null, and a
            // non-blank code must match a row or the matching ERR_*_NOTFOUND AppException is
            // thrown before anything is written.
            I.MELRATRA.Producers producer = null;
            if (!string.IsNullOrWhiteSpace(dto.ProducerCode))
            {
                producer = await unitOfWork.Query<I.MELRATRA.Producers>()
                    .FirstOrDefaultAsync(x => x.Code == dto.ProducerCode);

                if (producer == null)
                    throw new AppException(
                        "ERR_PRODUCER_NOTFOUND",
                        $"ProducerCode '{dto.ProducerCode}' not found.");
            }

            OrderTypes orderType = null;
            if (!string.IsNullOrWhiteSpace(dto.OrderTypeCode))
            {
                orderType = await unitOfWork.Query<OrderTypes>()
                    .FirstOrDefaultAsync(x => x.Code == dto.OrderTypeCode);

                if (orderType == null)
                    throw new AppException(
                        "ERR_ORDERTYPE_NOTFOUND",
                        $"OrderTypeCode '{dto.OrderTypeCode}' not found.");
            }

            PurchaseOrderTypes purchaseOrderType = null;
            if (!string.IsNullOrWhiteSpace(dto.PurchaseOrderTypeCode))
            {
                purchaseOrderType = await unitOfWork.Query<PurchaseOrderTypes>()
                    .FirstOrDefaultAsync(x => x.Code == dto.PurchaseOrderTypeCode);

                if (purchaseOrderType == null)
                    throw new AppException(
                        "ERR_PO_TYPE_NOTFOUND",
                        $"PurchaseOrderTypeCode '{dto.PurchaseOrderTypeCode}' not found.");
            }

            PurchaseOrderStates purchaseOrderState = null;
            if (!string.IsNullOrWhiteSpace(dto.PurchaseOrderStateCode))
            {
                purchaseOrderState = await unitOfWork.Query<PurchaseOrderStates>()
                    .FirstOrDefaultAsync(x => x.Code == dto.PurchaseOrderStateCode);

                if (purchaseOrderState == null)
                    throw new AppException(
                        "ERR_PO_STATE_NOTFOUND",
                        $"PurchaseOrderStateCode '{dto.PurchaseOrderStateCode}' not found.");
            }

            PaymentTypes paymentType = null;
            if (!string.IsNullOrWhiteSpace(dto.PaymentTypeCode))
            {
                paymentType = await unitOfWork.Query<PaymentTypes>()
                    .FirstOrDefaultAsync(x => x.Code == dto.PaymentTypeCode);

                if (paymentType == null)
                    throw new AppException(
                        "ERR_PAYMENTTYPE_NOTFOUND",
                        $"PaymentTypeCode '{dto.PaymentTypeCode}' not found.");
            }

            Carriers carrier = null;
            if (!string.IsNullOrWhiteSpace(dto.CarrierCode))
            {
                carrier = await unitOfWork.Query<Carriers>()
                    .FirstOrDefaultAsync(x => x.Code == dto.CarrierCode);

                if (carrier == null)
                    throw new AppException(
                        "ERR_CARRIER_NOTFOUND",
                        $"CarrierCode '{dto.CarrierCode}' not found.");
            }

            Currencies currency = null;
            if (!string.IsNullOrWhiteSpace(dto.CurrencyCode))
            {
                // Currencies are matched on their CurrencyId column rather than a Code column, and
                // the mapper reads the same CurrencyId back into CurrencyCode.
                currency = await unitOfWork.Query<Currencies>()
                    .FirstOrDefaultAsync(x => x.CurrencyId == dto.CurrencyCode);

                if (currency == null)
                    throw new AppException(
                        "ERR_CURRENCY_NOTFOUND",
                        $"CurrencyCode '{dto.CurrencyCode}' not found.");
            }

            ClusterCategories clusterCategory = null;
            if (!string.IsNullOrWhiteSpace(dto.ClusterCategoryCode))
            {
                clusterCategory = await unitOfWork.Query<ClusterCategories>()
                    .FirstOrDefaultAsync(x => x.Code == dto.ClusterCategoryCode);

                if (clusterCategory == null)
                    throw new AppException(
                        "ERR_CLUSTER_NOTFOUND",
                        $"ClusterCategoryCode '{dto.ClusterCategoryCode}' not found.");
            }

            BuyerPlans entity = null;

            // GetValueOrDefault turns a null id into 0, so a null id and any id of zero or below
            // both skip the lookup. For example, an id of 0 or -3 leads straight to creating a new
            // plan.
            if (dto.BuyerPlanId.GetValueOrDefault() > 0)
            {
                entity = await unitOfWork.Query<BuyerPlans>()
                    .FirstOrDefaultAsync(x => x.BuyerPlanId == dto.BuyerPlanId.Value);

            }

            // A missing id and an id with no matching row both end here; only a new row gets
            // CreateTime set to the local time, and existing rows keep theirs.
            if (entity == null)
            {
                entity = new BuyerPlans(unitOfWork) { CreateTime = DateTime.Now };
            }



            // Every reference is overwritten, including with null, so a code left blank in the DTO
            // removes that link from an existing plan.
            entity.CompanyId = company;
            entity.SupplierId = supplier;
            entity.SeasonId = season;
            entity.ProducerId = producer;
            entity.OrderTypeId = orderType;
            entity.PurchaseOrderTypeId = purchaseOrderType;
            entity.PurchaseOrderStateId = purchaseOrderState;
            entity.PaymentTypeId = paymentType;
            entity.CarrierId = carrier;
            entity.CurrencyId = currency;
            entity.ClusterCategoryId = clusterCategory;

            // Only these scalar fields come from the DTO; other columns the mapper reads, such as
            // PaymentDate and Designer, are left as they are.
            entity.Name = dto.Name;
            entity.DeliveryStartDate = dto.DeliveryStartDate;
            entity.DeliveryEndDate = dto.DeliveryEndDate;
            entity.DeliveryTerm = dto.DeliveryTerm;
            entity.UseSizeMultiplier = dto.UseSizeMultiplier;

            // Changes are committed before mapping, so the returned DTO is built from the saved
            // row.
            await unitOfWork.CommitChangesAsync();

            // The response includes the plan's product lines.
            return MapBuyerPlanXpoToDto(entity, loadBuyuerPlanProducts: true);

        }
        /// <summary>
        /// Upserts one product line of a plan: it validates, requires the parent plan, resolves the
        /// optional references, copies fields, then rebuilds images, styles, details, colors and
        /// sizes before a single commit.
        /// </summary>
        public async Task<BuyerPlanProductDto> CreateUpdateProductAsync(
            BuyerPlanProductDto dto)
        {
            if (dto == null)
                throw new ArgumentException("BuyerPlanProductDto cannot be null");

            // After this, BuyerPlanId is positive, ProductId or ProductCode is given, Code and
            // Name are non-blank, and Quantity is not negative; zero is allowed.
            ValidateProduct(dto);

            var buyerPlan = await unitOfWork.Query<BuyerPlans>()
                .FirstOrDefaultAsync(x => x.BuyerPlanId == dto.BuyerPlanId);

            if (buyerPlan == null)
                throw new AppException(
                    "ERR_BUYERPLAN_NOTFOUND",
                    $"BuyerPlanId '{dto.BuyerPlanId}' not found.");

            Products product = null;

            // ProductId wins when both are given, and ProductCode is used only when ProductId is
            // blank. Unlike the plan lookups, a value that matches nothing leaves product null
            // instead of throwing; the same holds for the subfamily and the size class below.
            if (!string.IsNullOrWhiteSpace(dto.ProductId))
            {
                product = await unitOfWork.Query<Products>()
                    .FirstOrDefaultAsync(x => x.ProductId == dto.ProductId);
            }
            else if (!string.IsNullOrWhiteSpace(dto.ProductCode))
            {
                product = await unitOfWork.Query<Products>()
                    .FirstOrDefaultAsync(x => x.Code == dto.ProductCode);
            }

            ProductSubfamilies? productSubfamilies = null;
            if (!string.IsNullOrWhiteSpace(dto.ProductSubfamilyCode))
            {
                productSubfamilies = await unitOfWork.Query<ProductSubfamilies>()
                    .FirstOrDefaultAsync(x => x.Code == dto.ProductSubfamilyCode);
             
            }
            // The size class found here also restricts which Sizes rows the size lookup further
            // down can match.
            SizeClasses? sizeClass = null;
            if (!string.IsNullOrWhiteSpace(dto.SizeClassCode))
            {
                sizeClass = await unitOfWork.Query<SizeClasses>()
                    .FirstOrDefaultAsync(x => x.Code == dto.SizeClassCode);


                
            }

            BuyerPlanProducts? entity = null;
            // Same upsert rule as for plans: a zero or negative id, or an id with no row, creates
            // a new product line.
            if (dto.BuyerPlanProductId > 0)
            {
                entity = await unitOfWork.Query<BuyerPlanProducts>()

        .FirstOrDefaultAsync(x => x.BuyerPlanProductId == dto.BuyerPlanProductId);
            }

            if (entity == null)
            {
                entity = new BuyerPlanProducts(unitOfWork);
            }

            // The line is attached to the plan loaded above, and all copied fields replace the
            // stored values, with nulls clearing the references.
            entity.BuyerPlanId = buyerPlan;
            entity.ProductId = product;
            entity.SupplierProductCode = dto.Code;
            entity.Name = dto.Name;
            entity.EnglishName = dto.EnglishName;
            entity.LabelName = dto.LabelName;
            entity.Description = dto.Description;
            entity.Notes = dto.Notes;
            entity.Quantity = dto.Quantity;
            entity.UnitCostVatExcluded = dto.UnitCostVatExcluded;
            entity.DiscountPercent1 = dto.DiscountPercent1;
            entity.DiscountPercent2 = dto.DiscountPercent2;
            entity.NetUnitCostVatExluded = dto.NetUnitCostVatExcluded;
            entity.UnitSalePriceVatIncluded = dto.UnitSalePriceVatIncluded;
            entity.WeightInGrams = dto.WeightInGrams;
            entity.VolumeInCm3 = dto.VolumeInCm3;
            entity.IsReorderable = dto.IsReorderable;
            entity.ReorderLotSizeMultiplier = dto.ReorderLotSizeMultiplier;
            entity.IsReplenishable = dto.IsReplenishable;
            entity.IsSensitive = dto.IsSensitive;
            entity.IsNickelFree = dto.IsNickelFree;
            entity.HasSerialNumber = dto.HasSerialNumber;
            entity.MedicalDevice = dto.MedicalDevice;
            entity.IsManualEdited = dto.IsManualEdited;
            entity.SizeClassId = sizeClass;
            entity.ProductSubfamilyId = productSubfamilies;

            // Product Images
            var imagesToSave = dto.Images ?? new List<ProductImage>();

            // 1) delete existing
            foreach (var row in unitOfWork.Query<BuyerPlanImages>()
                .Where(x => x.BuyerPlanProductId.BuyerPlanProductId == entity.BuyerPlanProductId)
                .ToList())
            {
                // Every stored image of this product line is deleted, so the DTO's list replaces
                // the whole set; a null or empty Images list leaves the line with no images.
                row.Delete();
            }

            // The fallback applies only when no incoming image is marked default. For example,
            // with three images and none marked, the first gets IsDefault true and the other two
            // false; if the second is marked, every image keeps its own flag.
            var hadExplicitDefault = imagesToSave.Any(i => i != null && i.IsDefault);
            var assignedDefaultFallback = false;

            // 2) insert new
            foreach (var img in imagesToSave.Where(x => x != null))
            {

                // The stored full image is the incoming Image passed through FixOrientation, and
                // the icon is stored unchanged beside it.
                var ent = new BuyerPlanImages(unitOfWork)
                {
                    BuyerPlanProductId = entity,
                    ProductImage = Images.FixOrientation(img.Image),
                    ProductImageIcon = img.ProductImageIcon,
                    IsDefault = img.IsDefault
                };

                // set first image as default if none provided
                if (!hadExplicitDefault && !assignedDefaultFallback)
                {
                    // The flag makes sure only the first image created in this loop is promoted.
                    ent.IsDefault = true;
                    assignedDefaultFallback = true;
                }
            }

            // 1) Delete existing children (FK-safe) 
            var existingDetails = unitOfWork.Query<BuyerPlanDetails>()
                .Where(d => d.BuyerPlanStyleId.BuyerPlanProductId == entity)
                .ToList();

            // Details are found through their style's product link, so they are removed before the
            // styles they point to.
            foreach (var d in existingDetails)
                d.Delete();

            // Every style of the product line is deleted, whatever color it belongs to.
            var existingStyles = unitOfWork.Query<BuyerPlanStyles>()
                .Where(st => st.BuyerPlanProductId == entity)
                .ToList();

            foreach (var st in existingStyles)
                st.Delete();

            // Colors 
            var colorDtos = (dto.Colors ?? new List<BuyerPlanColorsDto>())
        .Where(c => c != null && !string.IsNullOrWhiteSpace(c.BuyerPlanColorCode))
        .ToList();
            // Stored colors are loaded once, and the delete, add and update passes below all work
            // from this list and the two code sets.
            var existingColors = unitOfWork.Query<BuyerPlanColors>()
        .Where(x => x.BuyerPlanProductId.BuyerPlanProductId == entity.BuyerPlanProductId)
        .ToList();

            // Codes are trimmed and compared without regard to case, so a DTO code of " red "
            // keeps a stored row coded "RED", and that row is then updated rather than replaced.
            var keepCodes = new HashSet<string>(
                colorDtos.Select(c => c.BuyerPlanColorCode.Trim()),
                StringComparer.OrdinalIgnoreCase);

            // Stored codes that are blank after trimming are left out, so the add pass never
            // treats them as matches.
            var existingCodes = new HashSet<string>(
                existingColors.Select(x => x.Code?.Trim()).Where(s => !string.IsNullOrWhiteSpace(s)),
                StringComparer.OrdinalIgnoreCase);

            // delete removed
            foreach (var cRow in existingColors)
            {
                var code = cRow.Code?.Trim();
                // Stored color rows with a blank code are never deleted or updated by this method.
                if (string.IsNullOrWhiteSpace(code)) continue;

                // A stored color whose code is absent from the DTO is removed along with any
                // styles still under it.
                if (!keepCodes.Contains(code))
                {
                    // delete styles under this color first
                    foreach (var st in cRow.BuyerPlanStylesCollection.ToList())
                        st.Delete();

                    cRow.Delete();
                }
            }

            // add new ones
            foreach (var cDto in colorDtos)
            {
                // Only codes not already stored create a new row, which keeps existing rows and
                // their ids in place.
                var code = cDto.BuyerPlanColorCode.Trim();

                if (!existingCodes.Contains(code))
                {
                    // resolve ColorId by code
                    var colorMaster = unitOfWork.Query<Colors>()
                        .FirstOrDefault(x => x.Code == code);

                    // When no master color has this code, the row is still created with a null
                    // ColorId; the update pass retries that lookup on later saves, once the row is
                    // stored.
                    var bpc = new BuyerPlanColors(unitOfWork)
                    {
                        BuyerPlanProductId = entity,

                        ColorId = colorMaster,
                        Code = code,
                        Name = cDto.BuyerPlanColorName,
                        SupplierColorCode = cDto.SupplierColorCode,
                        WeightRatio = cDto.WeightRatio
                    };
                }
            }

            // update existing colors
            foreach (var cRow in existingColors)
            {
                // This list was loaded before the add pass, so new rows are not revisited, and
                // rows deleted above find no matching DTO and are skipped.
                var code = cRow.Code?.Trim();
                if (string.IsNullOrWhiteSpace(code)) continue;

                // The same trim and case-insensitive match picks the DTO that supplies the new
                // name, supplier code and weight ratio.
                var cDto = colorDtos.FirstOrDefault(c =>
                    string.Equals(c.BuyerPlanColorCode?.Trim(), code, StringComparison.OrdinalIgnoreCase));

                if (cDto != null)
                {
                    cRow.Name = cDto.BuyerPlanColorName;
                    cRow.SupplierColorCode = cDto.SupplierColorCode;
                    cRow.WeightRatio = cDto.WeightRatio;

                    // resolve ColorId by code if missing
                    if (cRow.ColorId == null)
                    {
                        var colorMaster = unitOfWork.Query<Colors>()
                            .FirstOrDefault(x => x.Code == code);

                        cRow.ColorId = colorMaster;
                    }
                }
            }

            // 2) Insert Sizes for Chosen SizeClass
            var sizesDto = dto.Sizes ?? new List<BuyerPlanSizeDto>();

            // Sizes are replaced wholesale: every stored size row for the line is deleted, then
            // one row is inserted for each non-null DTO entry.
            var existingSizes = unitOfWork.Query<BuyerPlanSizes>()
                .Where(x => x.BuyerPlanProductId.BuyerPlanProductId == entity.BuyerPlanProductId)
                .ToList();

            foreach (var row in existingSizes)
                row.Delete();

            foreach (var s in sizesDto.Where(x => x != null))
            {


                // A size is matched by its code within the chosen size class; when nothing
                // matches, the row is still inserted with a null SizeId and the given WeightRatio.
                var sizeMaster = unitOfWork.Query<Sizes>()
                    .FirstOrDefault(x => x.Code == s.SizeCode
                                      && x.SizeClassId == sizeClass);

                var css = new BuyerPlanSizes(unitOfWork)
                {
                    BuyerPlanProductId = entity,

                    SizeId = sizeMaster,
                    WeightRatio = s.WeightRatio
                };
            }

            // One commit writes the line, its images, the deleted styles and details, the color
            // changes and the sizes together.
            await unitOfWork.CommitChangesAsync();

            // Mapping reads the saved row and its child collections to build the response.
            return MapProductXpoToDto(entity);
        }
        /// <summary>
        /// Loads one product line by id and maps it with its images, colors and sizes; an unknown
        /// id throws a plain Exception rather than an AppException.
        /// </summary>
        public async Task<BuyerPlanProductDto> GetBuyerPlanProductAsync(int id)
        {
            var entity = await unitOfWork
                .Query<BuyerPlanProducts>()
                .FirstOrDefaultAsync(x => x.BuyerPlanProductId == id);

            if (entity == null)
                throw new Exception("BuyerPlanProduct not found");

            return MapProductXpoToDto(entity);
        }

        /// <summary>
        /// Loads one plan by id and maps it with its product lines; an unknown id throws a plain
        /// Exception.
        /// </summary>
        public async Task<BuyerPlanDto> GetBuyerPlanAsync(int id)
        {
            var entity = await unitOfWork
                .Query<BuyerPlans>()
                .FirstOrDefaultAsync(x => x.BuyerPlanId == id);

            if (entity == null)
                throw new Exception("BuyerPlanProduct not found");

            return MapBuyerPlanXpoToDto(entity, loadBuyuerPlanProducts: true);

        }
        /// <summary>
        /// Builds a plan DTO from a stored plan. The plan's CompanyId fills the Supplier slot and
        /// SupplierId fills SupplierCode; the season is given both as a mapped object and as
        /// SeasonCode. Products are mapped only when the flag is true and are otherwise null;
        /// CreateDate keeps only the date part of CreateTime.
        /// </summary>
        private BuyerPlanDto MapBuyerPlanXpoToDto(BuyerPlans x, bool loadBuyuerPlanProducts = false)
        {

            // The helper services are built on the same unit of work, so their mappers see the
            // same loaded objects.
            var companyService = new CompanyService(unitOfWork);
            var supplier = companyService.MapXpoToDto(x.CompanyId);
            var seasonService = new SeasonService(unitOfWork);
            var season = seasonService.MapXpoToDto(x.SeasonId);
            return new BuyerPlanDto
            {
                BuyerPlanId = x.BuyerPlanId,
                Supplier = supplier,
                SupplierCode = x.SupplierId?.Code,
                Season = season,
                Name = x.Name,

                CreateDate = x.CreateTime.Date,
                SeasonCode = x.SeasonId?.Code,
                ProducerCode = x.ProducerId?.Code,                 
                OrderTypeCode = x.OrderTypeId?.Code,        
                DeliveryStartDate = x.DeliveryStartDate,    
                DeliveryEndDate = x.DeliveryEndDate,
                PurchaseOrderTypeCode = x.PurchaseOrderTypeId?.Code,
                PurchaseOrderStateCode = x.PurchaseOrderStateId?.Code,   
                PaymentTypeCode = x.PaymentTypeId?.Code,
                PaymentDate = x.PaymentDate,                
                CarrierCode = x.CarrierId?.Code,            
                CurrencyCode = x.CurrencyId?.CurrencyId,        
                DeliveryTerm = x.DeliveryTerm,
                UseSizeMultiplier = x.UseSizeMultiplier,
                ClusterCategoryCode = x.ClusterCategoryId?.Code,                
                DesignerUserName = x.Designer?.UserName,
                Products = loadBuyuerPlanProducts 
                ? x.BuyerPlanProductsCollection.Select(MapProductXpoToDto).ToList() 
                : null
            };
        }


        /// <summary>
        /// Lists plans whose CreateTime falls within the optional bounds, both inclusive, oldest
        /// first, mapped without products. The bounds compare full date and time, so a ToDate at
        /// midnight covers only rows created up to that instant.
        /// </summary>
        public async Task<List<BuyerPlanDto>>GetListAsync(DateStoreListFilter filter)
        {
            var query = unitOfWork.Query<BuyerPlans>()
                .AsQueryable();

            if (filter.FromDate.HasValue)
            {
                query = query.Where(x => x.CreateTime >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.CreateTime <= filter.ToDate);
            }
            // The filters and the ordering run in the query; mapping happens in memory afterwards.
            var filterd =await query.OrderBy(x=>x.CreateTime).ToListAsync();
            return filterd.Select(x=>MapBuyerPlanXpoToDto(x)).ToList();
        }

        /// <summary>
        /// The products of one plan, or of every plan when no id is given.
        /// </summary>
        public async Task<List<BuyerPlanProductDto>> GetListAsync(int? buyerPlanId)
        {
            // With no id, the query stays unfiltered and returns the lines of every plan.
            var query = unitOfWork.Query<BuyerPlanProducts>()
                .AsQueryable();

            if (buyerPlanId.HasValue)
            {
                query = query.Where(x => x.BuyerPlanId.BuyerPlanId == buyerPlanId);
            }
            var products = await query.ToListAsync();
            return products.Select(MapProductXpoToDto).ToList();
        }
        /// <summary>
        /// Builds a product DTO from a stored line; a missing plan gives BuyerPlanId 0, and missing
        /// references give null codes.
        /// </summary>
        private BuyerPlanProductDto MapProductXpoToDto(BuyerPlanProducts x)
        {
            var dto = new BuyerPlanProductDto
            {
                BuyerPlanProductId = x.BuyerPlanProductId
            };

            dto.BuyerPlanId = x.BuyerPlanId?.BuyerPlanId ?? 0;
            dto.ProductId = x.ProductId?.ProductId;
            dto.ProductCode = x.ProductId?.Code;

            dto.Code = x.SupplierProductCode;
            dto.Name = x.Name;
            dto.EnglishName = x.EnglishName;
            dto.LabelName = x.LabelName;
            dto.Description = x.Description;
            dto.Notes = x.Notes;

            dto.Quantity = x.Quantity;
            dto.UnitCostVatExcluded = x.UnitCostVatExcluded;

            dto.DiscountPercent1 = x.DiscountPercent1;
            dto.DiscountPercent2 = x.DiscountPercent2;

            dto.NetUnitCostVatExcluded = x.NetUnitCostVatExluded;
            dto.UnitSalePriceVatIncluded = x.UnitSalePriceVatIncluded;

            dto.WeightInGrams = x.WeightInGrams;
            dto.VolumeInCm3 = x.VolumeInCm3;

            dto.IsReorderable = x.IsReorderable;
            dto.MinReorderQty = (decimal)x.MinReorderQty;
            dto.ReorderLotSizeMultiplier = x.ReorderLotSizeMultiplier;
            dto.IsReplenishable = x.IsReplenishable;

            dto.IsSensitive = x.IsSensitive;
            dto.IsNickelFree = x.IsNickelFree;
            dto.HasSerialNumber = x.HasSerialNumber;
            dto.MedicalDevice = x.MedicalDevice;


            dto.ProductSubfamilyCode = x.ProductSubfamilyId?.Code;

            dto.IsManualEdited = x.IsManualEdited;

            dto.SizeClassCode = x.SizeClassId?.Code;


            // Ordering on the bool puts true first, and lines with equal flags keep their
            // collection order.
            dto.Images = x.BuyerPlanImagesCollection
                ?.OrderByDescending(i => i.IsDefault)   // default image first
                .Select(i => new ProductImage
                {
                    BuyerPlanImageId = i.BuyerPlanImageId,
                    Image = i.ProductImage,
                   
                    ProductImageIcon = i.ProductImageIcon,
                    IsDefault = i.IsDefault
                })
                .ToList() ?? new();


            // Colors are returned with their row id and stored code, in collection order; a null
            // collection gives an empty list.
            dto.Colors = x.BuyerPlanColorsCollection
            ?.Select(c => new BuyerPlanColorsDto
            {
                BuyerPlanColorId = c.BuyerPlanColorId,
                BuyerPlanColorCode = c.Code,
                BuyerPlanColorName = c.Name,
                SupplierColorCode = c.SupplierColorCode,
                WeightRatio = c.WeightRatio
            })
            .ToList() ?? new();

            // A size row whose master size is missing yields a null SizeCode but keeps its weight
            // ratio.
            dto.Sizes = x.BuyerPlanSizesCollection
                ?.Select(c => new BuyerPlanSizeDto
                {
                    SizeCode = c.SizeId?.Code,
                    WeightRatio = c.WeightRatio
                })
                .ToList() ?? new();

            return dto;
        }
        /// <summary>
        /// Static checks used by CreateUpdateProductAsync before any lookup; the first failed rule
        /// throws an AppException with its code.
        /// </summary>
        private static void ValidateProduct(BuyerPlanProductDto dto)
        {
            if (dto.BuyerPlanId <= 0)
                throw new AppException(
                    "ERR_BUYERPLAN_MANDATORY",
                    "BuyerPlanId is mandatory");

            if (string.IsNullOrWhiteSpace(dto.ProductId) && string.IsNullOrWhiteSpace(dto.ProductCode))
                throw new AppException(
                    "ERR_PRODUCT_MANDATORY",
                    "Provide ProductId or ProductCode");

            if (string.IsNullOrWhiteSpace(dto.Code))
                throw new AppException(
                    "ERR_CODE_MANDATORY",
                    "Code is mandatory");

            if (string.IsNullOrWhiteSpace(dto.Name))
                throw new AppException(
                    "ERR_NAME_MANDATORY",
                    "Name is mandatory");

            if (dto.Quantity < 0)
                throw new AppException(
                    "ERR_QTY_INVALID",
                    "Quantity cannot be negative");
        }


    }
}
