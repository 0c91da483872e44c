/*
 * Filled from a FidelityCardTypes row through SyncProfile. The company, redemption type, voucher
 * generator and store brand references are flattened to their nullable keys.
 */
using System;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of FidelityCardTypes as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncFidelityCardTypeDto
    {
        public int FidelityCardTypeId { get; set; }
        public string Name { get; set; }
        public int? CompanyIdCompanyId { get; set; }
        public decimal SpendAmountForPoint { get; set; }
        public decimal Discount { get; set; }
        public bool IsEnabled { get; set; }
        public int? FidelityRedemptionTypeIdFidelityRedemptionTypeId { get; set; }
        public string Code { get; set; }
        public bool IsDefault { get; set; }
        public int? VoucherGeneratorIdVoucherGeneratorId { get; set; }
        public decimal? VoucherValue { get; set; }
        public string RepositoryType { get; set; }
        public string Prefix { get; set; }
        public int MaxAllowedPointsPerTransaction { get; set; }
        public int MaxAllowedPointsPerSeason { get; set; }
        public bool GainPointsForDiscountedItems { get; set; }
        /// <summary>
        /// Not nullable, so both points dates always carry a value in the served row.
        /// </summary>
        public DateTime PointsStartDate { get; set; }
        public DateTime PointsEndDate { get; set; }
        public decimal DiscountedItemsPointsMultiplier { get; set; }
        public bool UseRegularPriceForPoints { get; set; }
        public int? StoreBrandIdStoreBrandId { get; set; }
        /// <summary>
        /// IsVirtualCard is the only nullable flag, so an unset value is served as null rather than
        /// false.
        /// </summary>
        public bool? IsVirtualCard { get; set; }
        public bool IsDynamicFidelityLevel { get; set; }
    }
}
