/*
 * Reads and upserts B2C price list assignments, each linking a store to a price list over a
 * start/end window, through an XPO unit of work. GetAsync fetches one record by id. GetListAsync
 * applies optional date bounds and sorts by start date. CreateUpdateAsync resolves the price list
 * and the store, each by id or by code, then finds an existing assignment or creates one. It fills
 * in default dates for missing values and commits. Every read result passes through MapXpoToDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class B2CPriceListService : BaseService, ICruService<B2CPriceListDto, int, DateListFilter>
    {
        public B2CPriceListService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// An unknown id throws rather than returning null.
        /// </summary>
        public async Task<B2CPriceListDto> GetAsync(int id)
        {
            B2CPriceLists b2CPriceListsXpo = await unitOfWork.Query<B2CPriceLists>()
                .FirstOrDefaultAsync(x => x.B2CPriceListId == id);

            if (b2CPriceListsXpo == null)
            {
                throw new Exception("The following company does not exist");
            }

            return MapXpoToDto(b2CPriceListsXpo);
        }

        /// <summary>
        /// FromDate bounds StartDate from below and ToDate bounds EndDate from above, so only lists
        /// lying wholly inside the window are kept. For example, a filter from day 10 to day 20
        /// keeps a list running from day 12 to 18, but drops one running from day 5 to 15. Either
        /// bound may be absent, but the filter itself must not be null.
        /// </summary>
        public async Task<List<B2CPriceListDto>> GetListAsync(DateListFilter filter)
        {
            IQueryable<B2CPriceLists> b2CPriceListsXpo =
                unitOfWork.Query<B2CPriceLists>().AsQueryable();

            if (filter.FromDate.HasValue)
            {
                b2CPriceListsXpo = b2CPriceListsXpo.Where(x => x.StartDate >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                b2CPriceListsXpo = b2CPriceListsXpo.Where(x => x.EndDate <= filter.ToDate);
            }

            return (await b2CPriceListsXpo.OrderBy(x => x.StartDate).ToListAsync())
                .Select(x => { return MapXpoToDto(x); }).ToList();
        }

        /// <summary>
        /// StoreId and PriceListId must be set, because both are dereferenced without checks. The
        /// entity's ExternalCode is exposed as ExternalId.
        /// </summary>
        private B2CPriceListDto MapXpoToDto(B2CPriceLists b2CPriceListsXpo)
        {
            return new B2CPriceListDto()
            {
                ExternalId = b2CPriceListsXpo.ExternalCode,
                StoreId = b2CPriceListsXpo.StoreId.StoreId,
                PriceListId = b2CPriceListsXpo.PriceListId.PriceListId,
                StartDate = b2CPriceListsXpo.StartDate,
                EndDate = b2CPriceListsXpo.EndDate,
                Notes = b2CPriceListsXpo.Notes,
            };
        }

        public async Task<B2CPriceListDto> CreateUpdateAsync(B2CPriceListDto b2CPriceListDto)
        {
            if (b2CPriceListDto == null)
            {
                throw new ArgumentException("B2CPriceListDto cannot be null");
            }

            // PriceListId takes precedence. PriceListCode is used only when the id is null, and a
            // blank or whitespace code counts as absent, leading to the "must be specified" error.
            PriceLists priceList;
            if (b2CPriceListDto.PriceListId != null)
            {
                priceList =
                    await unitOfWork.Query<PriceLists>().FirstOrDefaultAsync(x =>
                        x.PriceListId == b2CPriceListDto.PriceListId);
                if (priceList == null)
                {
                    throw new ArgumentException($"PriceListId {b2CPriceListDto.PriceListId} was not found");
                }
            }
            else if (!string.IsNullOrWhiteSpace(b2CPriceListDto.PriceListCode))
            {
                priceList = await unitOfWork.Query<PriceLists>()
                    .FirstOrDefaultAsync(x => x.Code == b2CPriceListDto.PriceListCode);
                if (priceList == null)
                {
                    throw new ArgumentException($"PriceListCode " + b2CPriceListDto.PriceListCode +
                                                        " was not found");
                }
            }
            else
            {
                throw new ArgumentException($"PriceListCode or PriceListId must be specified");
            }

            Stores store;
            // Store resolution follows the same id-before-code order. StoreCode is tested only
            // against null, so an empty code is still looked up and then fails as not found.
            if (b2CPriceListDto.StoreId != null)
            {
                store = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x =>
                    x.StoreId == b2CPriceListDto.StoreId);
                if (store == null)
                {
                    throw new ArgumentException($"StoreId {b2CPriceListDto.StoreId} was not found");
                }
            }
            else if (b2CPriceListDto.StoreCode != null)
            {
                store = await unitOfWork.Query<Stores>()
                    .FirstOrDefaultAsync(x => x.Code == b2CPriceListDto.StoreCode);
                if (store == null)
                {
                    throw new ArgumentException($"StoreCode " + b2CPriceListDto.StoreCode + " was not found");
                }
            }
            else
            {
                throw new ArgumentException("StoreId or StoreCode must be specified");
            }

            B2CPriceLists b2CPriceListsXpo;
            // With an ExternalId, the match must agree on store, price list and external code.
            // Without one, the first assignment for the store is taken whatever its price list,
            // and it is overwritten below.
            if (!string.IsNullOrEmpty(b2CPriceListDto.ExternalId))
            {
                b2CPriceListsXpo =
                    await unitOfWork.Query<B2CPriceLists>().FirstOrDefaultAsync(x =>
                        x.StoreId.StoreId == store.StoreId
                        && x.PriceListId.PriceListId == priceList.PriceListId
                        && x.ExternalCode == b2CPriceListDto.ExternalId);
            }
            else
            {
                b2CPriceListsXpo = await unitOfWork.Query<B2CPriceLists>()
                    .FirstOrDefaultAsync(x => x.StoreId.StoreId == store.StoreId);
            }

            if (b2CPriceListsXpo == null)
            {
                b2CPriceListsXpo = new B2CPriceLists(unitOfWork);
            }

            b2CPriceListsXpo.PriceListId = priceList;
            b2CPriceListsXpo.StoreId = store;
            // Missing start or end dates are replaced by fixed wide defaults, so the stored window
            // is never open-ended.
            b2CPriceListsXpo.StartDate = b2CPriceListDto.StartDate ?? new DateTime(2000, 1, 1);
            b2CPriceListsXpo.EndDate = b2CPriceListDto.EndDate ?? new DateTime(2099, 1, 1);
            b2CPriceListsXpo.Notes = b2CPriceListDto.Notes;
            // ExternalCode is overwritten with the DTO value even when that value is null or
            // empty.
            b2CPriceListsXpo.ExternalCode = b2CPriceListDto.ExternalId;

            // The input DTO is returned unchanged, so the default dates applied above do not
            // appear in it.
            await unitOfWork.CommitChangesAsync();
            return b2CPriceListDto;
        }
    }
}
