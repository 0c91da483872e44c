/*
 * Exports promotions as PromotionDto objects with per-product detail rows and store assignments,
 * reading from the XPO unit of work. Both methods price each detail row against the price-list
 * rows whose PriceListId is 1, then derive the discounted price and discount percentage from the
 * promotion's EffectCategory. GetAsync maps one promotion by its GUID and returns null when none
 * matches, while GetListAsync selects promotions whose type code is VLT within an optional
 * LastUpdateTime window. An EffectCategory other than PNP, PD% or PDV throws and ends the whole
 * call, so no partial result is returned.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;

namespace SydaBex.Services
{
    public class PromotionService : BaseService, IReadOnlyService<PromotionDto, string, DateListFilter>
    {
        public PromotionService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// PromotionId is matched against the text form of PromotionGuid.
        /// </summary>
        public async Task<PromotionDto> GetAsync(string PromotionId)
        {
            var volantinoXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Promotions>().FirstOrDefaultAsync(x => x.PromotionGuid.ToString() == PromotionId);
            if (volantinoXpo == null)
            {
                return null;
            }
            // The collection loads on first access and is then searched in memory once per detail
            // row.
            XPCollection<PriceListsDetails> priceListDetails = new XPCollection<PriceListsDetails>(unitOfWork, CriteriaOperator.Parse("PriceListId = 1"));

            var promotionDto = new PromotionDto
            {
                InternalId = volantinoXpo.PromotionGuid,
                ExternalId = volantinoXpo.Code,
                Description = volantinoXpo.Name,
                StartDate = volantinoXpo.StartDate,
                EndDate = volantinoXpo.EndDate,
                LastUpdateTime = volantinoXpo.LastUpdateTime,
                PromotionDetails = new List<PromotionDetailDto>(),
                PromotionStores = new List<PromotionStoreDto>()
            };

            // Only the PNP branch uses this value, which holds the amount taken off the list
            // price.
            decimal discountedPriceValue = 0;

            foreach (var pDetail in volantinoXpo.PromotionDetailsCollection)
            {
                // Detail rows without a product are left out of the result.
                if (pDetail.ProductId != null)
                {
                    var salesListDetail = priceListDetails.FirstOrDefault(x => x.ProductId == pDetail.ProductId);
                    // A product missing from price list 1 gets a unit price of 0. The PNP and PDV
                    // percentages then fall back to 0, and PDV yields a negative discounted price.
                    decimal price = salesListDetail != null ? salesListDetail.Price : 0;

                    var row = new PromotionDetailDto
                    {
                        InternalId = pDetail.PromotionDetailGuid,
                        RowNumber = pDetail.RowNumber,
                        ProductCode = pDetail.ProductId.Code,
                        UnitPrice = price
                    };
                    // PNP stores the promotional price itself, and the percentage is the share
                    // taken off. Convert.ToInt32 rounds that share to the nearest integer, with
                    // ties going to the even number. For example, a unit price of 10.00 and a
                    // promo price of 7.50 give 2.50 / 10.00 * 100 = 25.
                    if (volantinoXpo.EffectCategory == "PNP")
                    {
                        row.DiscountedPrice = pDetail.Price;
                        discountedPriceValue = row.UnitPrice - row.DiscountedPrice;
                        row.DiscountPercentage = row.UnitPrice != 0 ? Convert.ToInt32(discountedPriceValue / row.UnitPrice * 100) : 0;
                    }
                    else if (volantinoXpo.EffectCategory == "PD%")
                    {
                        // PD% stores the discount as a fraction, so 0.2 becomes a percentage of
                        // 20. With a unit price of 9.99, the discounted price is 9.99 * 0.8 =
                        // 7.992, rounded to 7.99.
                        row.DiscountPercentage = pDetail.Discount * 100;
                        row.DiscountedPrice = Math.Round(row.UnitPrice * (1 - pDetail.Discount), 2);
                    }
                    else if (volantinoXpo.EffectCategory == "PDV")
                    {
                        // PDV stores an amount off. A unit price of 20.00 with a DiscountValue of
                        // 5.00 gives 15.00 and Convert.ToInt32(5 / 20 * 100) = 25.
                        row.DiscountedPrice = row.UnitPrice - pDetail.DiscountValue;
                        row.DiscountPercentage = row.UnitPrice != 0 ? Convert.ToInt32(pDetail.DiscountValue / row.UnitPrice * 100) : 0;
                    }
                    else
                    {
                        throw new Exception($"Promotion {volantinoXpo.PromotionId} of type Volantino has an EffectCategory '{volantinoXpo.EffectCategory}' that is not managed by export procedure.");
                    }

                    promotionDto.PromotionDetails.Add(row);
                }
            }

            // Each store link adds one entry carrying the linked store's Code and StoreId.
            foreach (var pStore in volantinoXpo.PromotionStoresCollection)
            {
                promotionDto.PromotionStores.Add(new PromotionStoreDto
                {
                    InternalId = pStore.PromotionStoreGuid,
                    StoreCode = pStore.StoreId.Code,
                    StoreId = pStore.StoreId.StoreId
                });
            }
            return promotionDto;
        }

        /// <summary>
        /// Applies the same per-row pricing rules as GetAsync to every selected promotion.
        /// </summary>
        public async Task<List<PromotionDto>> GetListAsync(DateListFilter input)
        {
            List<PromotionDto> apiPromotions = new List<PromotionDto>();
            // Loaded once and shared by every promotion in the loop, so price list 1 is read a
            // single time per call.
            XPCollection<PriceListsDetails> b2cPriceListDetails = new XPCollection<PriceListsDetails>(unitOfWork, CriteriaOperator.Parse("PriceListId = 1"));

            // Only promotions whose type code is VLT are exported. The date bounds below are
            // inclusive, and each one is applied only when it is set.
            var xpoPromotions = unitOfWork.Query<ZalleVel.MELRATRA.Promotions>().Where(x => x.PromotionTypeId.Code == "VLT");
            if (input.FromDate != null)
            {
                xpoPromotions = xpoPromotions.Where(x => x.LastUpdateTime >= input.FromDate);
            }
            if (input.ToDate != null)
            {
                xpoPromotions = xpoPromotions.Where(x => x.LastUpdateTime <= input.ToDate);
            }
            // Sorted by LastUpdateTime ascending, so the last element carries the newest change
            // time in the window.
            foreach (var promo in await xpoPromotions.OrderBy(x => x.LastUpdateTime).ToListAsync())
            {
                var prom = new PromotionDto
                {
                    InternalId = promo.PromotionGuid,
                    ExternalId = promo.Code,
                    Description = promo.Name,
                    StartDate = promo.StartDate,
                    EndDate = promo.EndDate,
                    LastUpdateTime = promo.LastUpdateTime
                };

                prom.PromotionDetails = new List<PromotionDetailDto>();
                // Reset for each promotion but, as in GetAsync, read only in the PNP branch.
                decimal discountedPriceValue = 0;

                foreach (var pDetail in promo.PromotionDetailsCollection)
                {
                    if (pDetail.ProductId != null)
                    {
                        var b2cListDetail = b2cPriceListDetails.FirstOrDefault(x => x.ProductId == pDetail.ProductId);
                        decimal price = b2cListDetail != null ? b2cListDetail.Price : 0;
                        var row = new PromotionDetailDto
                        {
                            InternalId = pDetail.PromotionDetailGuid,
                            RowNumber = pDetail.RowNumber,
                            ProductCode = pDetail.ProductId.Code,
                            UnitPrice = price
                        };
                        if (promo.EffectCategory == "PNP")
                        {
                            row.DiscountedPrice = pDetail.Price;
                            discountedPriceValue = row.UnitPrice - row.DiscountedPrice;
                            // Guards against division by zero when the product has no price in
                            // list 1.
                            if (row.UnitPrice != 0)
                            {
                                row.DiscountPercentage = Convert.ToInt32(discountedPriceValue / row.UnitPrice * 100);
                            }
                            else
                            {
                                row.DiscountPercentage = 0;
                            }
                        }
                        else if (promo.EffectCategory == "PD%")
                        {
                            row.DiscountPercentage = pDetail.Discount * 100;
                            row.DiscountedPrice = Math.Round(row.UnitPrice * (1 - pDetail.Discount), 2);
                        }
                        else if (promo.EffectCategory == "PDV")
                        {
                            row.DiscountedPrice = row.UnitPrice - pDetail.DiscountValue;
                            if (row.UnitPrice != 0)
                            {
                                row.DiscountPercentage = Convert.ToInt32(pDetail.DiscountValue / row.UnitPrice * 100);
                            }
                            else
                            {
                                row.DiscountPercentage = 0;
                            }
                        }
                        else
                        {
                            // One unrecognised category aborts the entire list and discards the
                            // promotions already mapped.
                            throw new Exception($"Promotion {promo.PromotionId} of type Volantino has an EffectCategory '{promo.EffectCategory}' that is not managed by export procedure. " );
                        }
                        prom.PromotionDetails.Add(row);
                    }
                }
                prom.PromotionStores = new List<PromotionStoreDto>();

                foreach (var pStore in promo.PromotionStoresCollection)
                {
                    prom.PromotionStores.Add(new PromotionStoreDto
                    {
                        InternalId = pStore.PromotionStoreGuid,
                        StoreCode = pStore.StoreId.Code,
                        StoreId = pStore.StoreId.StoreId
                    });
                }
                apiPromotions.Add(prom);
            }
            return apiPromotions;
        }
    }
}
