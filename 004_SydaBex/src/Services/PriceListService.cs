/*
 * Reads, writes and deletes price lists through the shared XPO unit of work, and works out what a
 * product costs in a given store. The constructor loads the "B2C" price list once through
 * ReadDefaults. GetByIdAndStoreAsync later uses that list as its fallback. GetAsync and
 * GetListAsync turn stored rows into DTOs through MapXpoToDto. Each write method commits the unit
 * of work before it returns, so any other pending changes in that unit of work are saved with it.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static SydaBex.Models.InterfaceModels.GlobalInterfaceModels;

namespace SydaBex.Services
{
    public class PriceListService : BaseService, ICrudService<PriceListDto, int, DateListFilter>
    {
        /// <summary>
        /// Holds the price list whose Code is "B2C", read once at construction. It is null when no
        /// such row exists.
        /// </summary>
        PriceLists defaultB2CPriceList;

        public PriceListService(UnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            // ReadDefaults is virtual and runs here. An override in a subclass therefore runs
            // before that subclass's own constructor body, and cannot rely on fields that body
            // sets.
            ReadDefaults();
        }

        protected virtual void ReadDefaults()
        {
            defaultB2CPriceList = unitOfWork.Query<PriceLists>().FirstOrDefault(x => x.Code == "B2C");
        }

        public async Task<PriceListDto> GetAsync(int id)
        {
            var priceListXpo = await unitOfWork.Query<PriceLists
            >().FirstOrDefaultAsync(x => x.PriceListId == id);

            if (priceListXpo == null)
            {
                throw new Exception("The PriceList with the specified PriceListId does not exist");
            }

            return MapXpoToDto(priceListXpo);
        }

        public async Task<List<PriceListDto>> GetListAsync(DateListFilter filter)
        {
            // Dates narrow the query before it runs, so only matching rows are loaded. Both bounds
            // are inclusive. With only FromDate set, every list created at or after that moment is
            // returned, oldest first.
            var pricelists = (from priceList in unitOfWork.Query<PriceLists>()
                             select priceList).AsQueryable();

            if (filter.FromDate.HasValue)
            {
                pricelists = pricelists.Where(x => x.CreateTime >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                pricelists = pricelists.Where(x => x.CreateTime <= filter.ToDate);
            }

            // Mapping happens after ToListAsync, in memory, because MapXpoToDto is ordinary C# and
            // is not part of the database query.
            var result = (await pricelists.OrderBy(x => x.CreateTime).ToListAsync())
                .Select(x => { return MapXpoToDto(x); }).ToList();

            return result;
        }

        /// <summary>
        /// Resolution order: the store's B2C list first, then the default "B2C" list, and a price
        /// of 0 if neither has a row for the product. A missing product throws. An unknown store
        /// ends in a null dereference rather than a clear error.
        /// </summary>
        public virtual async Task<PriceDto> GetByIdAndStoreAsync(string productId, int storeId)
        {
            var product = await unitOfWork.Query<ZalleVel.MELRATRA.Products>().FirstOrDefaultAsync(x => x.ProductId == productId);
            if (product == null)
                throw new Exception("ProductId not found: " + productId);
            var storeCode = await unitOfWork.Query<ZalleVel.MELRATRA.Stores>().FirstOrDefaultAsync(x => x.StoreId == storeId);

            var b2cPriceLists = await unitOfWork.Query<ZalleVel.MELRATRA.B2CPriceLists>().FirstOrDefaultAsync(x => x.StoreId.StoreId == storeId);
            int? b2cPriceListId = b2cPriceLists?.PriceListId.PriceListId;
            ZalleVel.MELRATRA.PriceListsDetails priceListDetail = b2cPriceListId == null ? null : await unitOfWork.Query<ZalleVel.MELRATRA.PriceListsDetails>().FirstOrDefaultAsync(x => x.PriceListId.PriceListId == b2cPriceListId.Value && x.ProductId.ProductId == productId);
            if (priceListDetail == null)
                priceListDetail = await unitOfWork.Query<ZalleVel.MELRATRA.PriceListsDetails>().FirstOrDefaultAsync(x => x.PriceListId.PriceListId == defaultB2CPriceList.PriceListId && x.ProductId.ProductId == product.ProductId);
            if (priceListDetail == null)
                return new PriceDto() { StoreCode = storeCode.Code, ProductId = productId, Price = 0.0M, ModifyTime = DateTime.Now };
            else
                return new PriceDto() { StoreCode = storeCode.Code, ProductId = productId, Price = priceListDetail.Price, ModifyTime = priceListDetail.ModifyTime };
        }

        public PriceListDto MapXpoToDto(PriceLists priceList)
        {
            // CurrencyId is read through the currency reference, so a price list must have a
            // currency set to be mapped.
            return new PriceListDto
            {
                PriceListId = priceList.PriceListId,
                Name = priceList.Name,
                PriceListType = priceList.PriceListType,
                CreateTime = priceList.CreateTime,
                Code = priceList.Code,
                CurrencyId = priceList.CurrencyId.CurrencyId,
                isVatIncluded = priceList.IsVatIncluded
            };
        }

        public async Task<PriceListDto> CreateUpdateAsync(PriceListDto priceListDto)
        {
            if (priceListDto == null)
            {               
                throw new ArgumentException("PriceListDto cannot be null");
            }

            // The match is on ExternalCode, not PriceListId. If several lists share an
            // ExternalCode, the one with the earliest CreateTime is updated.
            var priceListXpo = await unitOfWork.Query<PriceLists>()
                .OrderBy(x => x.CreateTime)
                .FirstOrDefaultAsync(x => x.ExternalCode == priceListDto.ExternalId);

            if (priceListXpo == null)
            {
                priceListXpo = new PriceLists(unitOfWork);
            }           

            priceListXpo.ExternalCode = priceListDto.ExternalId;
            priceListXpo.Name = priceListDto.Name;
            priceListXpo.PriceListType = priceListDto.PriceListType;
            priceListXpo.CreateTime = priceListDto.CreateTime;
            priceListXpo.Code = priceListDto.Code;
            priceListXpo.CurrencyId = await unitOfWork.Query<Currencies>().FirstOrDefaultAsync(x => x.CurrencyId == priceListDto.CurrencyId);
            // A currency id that matches no row falls back to the row with id "EUR".
            if (priceListXpo.CurrencyId == null)
                priceListXpo.CurrencyId = await unitOfWork.Query<Currencies>().FirstOrDefaultAsync(x => x.CurrencyId == "EUR");
            priceListXpo.IsVatIncluded = priceListDto.isVatIncluded;
            // Every save sets SizeRangePrice to 1, whatever the DTO carries.
            priceListXpo.SizeRangePrice = 1;
            priceListXpo.Priority = priceListDto.Priority;

            await unitOfWork.CommitChangesAsync();

            // The DTO is returned as passed in. The id of a newly created list is not written back
            // into it.
            return priceListDto;
        }
        public async Task DeleteAsync(int id)
        {
            var priceList = await unitOfWork.Query<PriceLists>()
                .FirstOrDefaultAsync(x => x.PriceListId == id);

            if (priceList == null)
            {
                throw new Exception("The PriceList with the specified PriceListId does not exist");
            }

            // The delete is only staged; the commit on the next line persists it.
            await unitOfWork.DeleteAsync(priceList);
            await unitOfWork.CommitChangesAsync();
        }
        /// <summary>
        /// Sets the price of one product in one price list, looked up by product code and price
        /// list code. A missing price row is created. Every exception, including one from the
        /// commit, is logged and turned into a null return, so callers must check for null instead
        /// of catching.
        /// </summary>
        public async Task<PriceDto> CreateUpdateAsyncOldConnectors(string id, CreateOrUpdatePriceDto input)
        {
            try
            {
                // Retrieve product by Code
                var productXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Products>()
                    .FirstOrDefaultAsync(x => x.Code == input.ProductCode);

                if (productXpo == null)
                {
                    string msg = "ProductCode not found: " + input.ProductCode;
                    LogHelper.LogInfo(msg);
                    throw new Exception(msg);
                }

                // Retrieve price list by Code
                PriceLists priceList = null;
                if (!string.IsNullOrEmpty(input.PriceListCode))
                {
                    priceList = await unitOfWork.Query<PriceLists>()
                        .FirstOrDefaultAsync(x => x.Code == input.PriceListCode);
                }
                else if (!string.IsNullOrEmpty(input.ExternalId))
                {
                    priceList = await unitOfWork.Query<PriceLists>()
                        .FirstOrDefaultAsync(x => x.Code == input.ExternalId);
                }

                if (priceList == null)
                {
                    string msg = "PriceList not found: " + (input.PriceListCode ?? input.ExternalId);
                    LogHelper.LogInfo(msg);
                    throw new Exception(msg);
                }

                // Find or create price list detail
                var details = await unitOfWork.Query<PriceListsDetails>()
                    .FirstOrDefaultAsync(x => x.PriceListId.PriceListId == priceList.PriceListId
                        && x.ProductId.ProductId == productXpo.ProductId);

                // A new detail row is linked to both the product and the list here. An existing
                // row only has its price replaced.
                if (details == null)
                {
                    details = new PriceListsDetails(unitOfWork);
                    details.ProductId = productXpo;
                    details.PriceListId = priceList;
                }
                // A missing UnitPrice stores 1. The return value below reports the stored price.
                details.Price = input.UnitPrice.GetValueOrDefault(1);

                await unitOfWork.CommitChangesAsync();

                // ModifyTime echoes the input's LastModifiedDate, not a stored value, and
                // StoreCode is not set.
                return new PriceDto
                {
                    ProductId = input.ProductCode,
                    Price = details.Price,
                    ModifyTime = input.LastModifiedDate
                };
            }
            catch (Exception ex)
            {
                // Log error
                LogHelper.LogError("Error saving price: " + ex.Message);
                return null;
            }
        }
    }
}
