using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services;

public class DiscountTypeService : BaseService, IReadOnlyService<DiscountTypeDto, string, DateListFilter> {
    public DiscountTypeService(UnitOfWork unitOfWork) : base(unitOfWork) { }

    /// <summary>
    /// Retrieves a discount type based on the specified ID.
    /// </summary>
    /// <param name="id">The ID of the discount type to retrieve.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the discount type.</returns>
    /// <exception cref="System.Collections.Generic.KeyNotFoundException">Thrown when the discount type is not found.</exception>
    public async Task<DiscountTypeDto> GetAsync(string id) {
        // Loads every discount type and searches in memory, because the "V"/"P" prefixed IDs are
        // built after querying. The first match wins if an ID occurs twice.
        var result =
            (await GetListAsync(null)).FirstOrDefault(dt => dt.DiscountTypeId == id);

        if (result == null) {
            throw new KeyNotFoundException("Discount type not found.");
        }

        return result;
    }

    /// <summary>
    /// Retrieves a list of discount types based on the provided date filter.
    /// </summary>
    /// <param name="filter">The date filter to apply. This parameter is not used in the current implementation.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains a list of discount types.</returns>
    public async Task<List<DiscountTypeDto>> GetListAsync(DateListFilter? filter) {
        // The "V" prefix keeps voucher generator IDs apart from promotion IDs that share the same
        // number.
        List<DiscountTypeDto> voucherGeneratorsDto = await unitOfWork.Query<VoucherGenerators>().Select(vg => new DiscountTypeDto
        {
            DiscountTypeId = "V" + vg.VoucherGeneratorId,
            Code = vg.Code,
            Name = vg.Name,
            CategoryCode = "VOUCHERGEN-" + vg.CategoryCode,
            IsEnabled = vg.IsEnabled
        }).ToListAsync();

        // Only promotions with a card type, linked to store 1, whose end date is after the date
        // three months before today. A promotion linked to store 1 by several rows yields one
        // entry per row, so it may appear more than once.
        List<DiscountTypeDto> promotionsDto = await unitOfWork.Query<PromotionStores>().Where(ps => ps.PromotionId.CardTypeId != null && ps.StoreId.StoreId == 1 && ps.EndDate > DateTime.Now.Date.AddMonths(-3)).Select(ps => new DiscountTypeDto
        {
            DiscountTypeId = "P" + ps.PromotionId.PromotionId,
            Code = ps.PromotionId.Code,
            Name = ps.PromotionId.Name,
            CategoryCode = "PROMO-" + ps.PromotionId.EffectCategory,
            IsEnabled =  ps.IsEnabled && (DateTime.Now.Date >= ps.StartDate && DateTime.Now.Date <= ps.EndDate)
        }).ToListAsync();

        // Voucher generators come first, then promotions.
        return voucherGeneratorsDto.Concat(promotionsDto).ToList();
    }
}
