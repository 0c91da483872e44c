/*
 * Nested data shapes for a buying plan. A plan header names its supplier and season both as a code
 * and as a full object, and it holds a list of products. Each product carries its costs, flags and
 * images, plus the colors and sizes it comes in, each with a weight ratio. The classes only carry
 * data: nothing here derives the net cost from the discounts, or checks that a code and its object
 * agree.
 */
namespace SydaBex.Models
{
    public class BuyerPlanDto
    {
        public int? BuyerPlanId { get; set; }
        public string CompanyCode { get; set; }
        public DateTime CreateDate { get; set; }
        public CompanyDto Supplier { get; set; }
        public string SupplierCode { get; set; }
        public string Name { get; set; }
        public string? SeasonCode { get; set; }
        public SeasonDto Season { get; set; }
        public string? ProducerCode { get; set; }
        public string? OrderTypeCode { get; set; }
        public DateTime? DeliveryStartDate { get; set; }
        public DateTime? DeliveryEndDate { get; set; }
        public string? PurchaseOrderTypeCode { get; set; }
        public string? PurchaseOrderStateCode { get; set; }
        public string? PaymentTypeCode { get; set; }
        public DateTime? PaymentDate { get; set; }
        public string? CarrierCode { get; set; }
        public string? CurrencyCode { get; set; }
        public string? DeliveryTerm { get; set; }
        public bool UseSizeMultiplier { get; set; } = false;
        public string? ClusterCategoryCode { get; set; }
        public string? DesignerUserName { get; set; }

        /// <summary>
        /// Starts as an empty list, so products can be added to a new plan without a null check.
        /// </summary>
        public List<BuyerPlanProductDto> Products { get; set; } = new List<BuyerPlanProductDto>();
    }

    public class BuyerPlanProductDto
    {
        public int? BuyerPlanProductId { get; set; }
        public int BuyerPlanId { get; set; }
        public string ProductId { get; set; }
        public string ProductCode { get; set; }
        public string Code { get; set; }
        public string SupplierProductCode { get; set; }
        public string Name { get; set; }
        public string? EnglishName { get; set; }
        public string? LabelName { get; set; }
        public string Description { get; set; }
        public string? Notes { get; set; }
        public int Quantity { get; set; }
        public decimal UnitCostVatExcluded { get; set; }
        public decimal DiscountPercent1 { get; set; }
        public decimal DiscountPercent2 { get; set; }
        /// <summary>
        /// Stored as its own value; nothing in this class computes it from UnitCostVatExcluded and
        /// the two discount percentages.
        /// </summary>
        public decimal NetUnitCostVatExcluded { get; set; }
        public decimal UnitSalePriceVatIncluded { get; set; }
        public float WeightInGrams { get; set; }
        public float VolumeInCm3 { get; set; }
        public bool IsReorderable { get; set; }
        public decimal MinReorderQty { get; set; }
        public int ReorderLotSizeMultiplier { get; set; }
        public bool IsReplenishable { get; set; }
        public bool IsSensitive { get; set; }
        public bool IsNickelFree { get; set; }
        public bool HasSerialNumber { get; set; }
        public bool MedicalDevice { get; set; }
        public bool IsManualEdited { get; set; }
        public string SizeClassCode { get; set; }
        public string ProductSubfamilyCode { get; set; }
        /// <summary>
        /// Images, Colors and Sizes have no initializer and stay null until assigned, unlike the
        /// plan's Products list.
        /// </summary>
        public virtual ICollection<ProductImage> Images { get; set; }

        public List<BuyerPlanColorsDto> Colors { get; set; }

        public List<BuyerPlanSizeDto> Sizes { get; set; }
    }

    /// <summary>
    /// One image of a buying plan product: the full image bytes, an optional icon, a default flag
    /// and a nullable id.
    /// </summary>
    public class ProductImage
    {
        public int? BuyerPlanImageId { get; set; }
        public byte[] Image { get; set; }
        public byte[]? ProductImageIcon { get; set; }
        public bool IsDefault { get; set; }
    }

    public class BuyerPlanColorsDto
    {
        public int? BuyerPlanColorId { get; set; }
        public string BuyerPlanColorCode { get; set; }
        public string? BuyerPlanColorName { get; set; }
        public string? SupplierColorCode { get; set; }
        /// <summary>
        /// Each color and each size carries its own short WeightRatio; these classes do not require
        /// the ratios to add up to any total.
        /// </summary>
        public short WeightRatio { get; set; }
    }

    public class BuyerPlanSizeDto
    {
        public int? BuyerPlanSizeId { get; set; }
        public string SizeCode { get; set; }
        public short WeightRatio { get; set; }
    }
}
