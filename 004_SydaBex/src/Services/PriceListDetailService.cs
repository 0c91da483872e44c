/*
 * Reads, upserts and deletes price list detail rows, each tying a product to a price list with a
 * price, a start and end date and a modify time. Reads go by detail id, by price list and product,
 * or through a filter on modify time, price list id and a source store's B2C price list, and every
 * result passes through MapXpoToDto. Saves first resolve the product and the price list, each by
 * id before code, then update the row with the same product, price list and start date, or add
 * one, and commit.
 */
using ZalleVel.MELRATRA;
using DevExpress.Data.Linq.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using DevExpress.Xpo;
using SydaBex.Common;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    /// <summary>
    /// Price list details are identified by product, price list and start date on save, and by
    /// price list and product on read and delete.
    /// </summary>
    public class PriceListDetailService : BaseService, ICruService<PriceListDetailDto, int, PriceListFilter>
    {
        public PriceListDetailService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// The argument is compared with PriceListDetailId, the detail row's own key, and a missing
        /// row throws.
        /// </summary>
        public async Task<PriceListDetailDto> GetAsync(int priceListId)
        {
            var PriceListDetailXpo = await unitOfWork.Query<ZalleVel.MELRATRA.PriceListsDetails>().FirstOrDefaultAsync(x => x.PriceListDetailId == priceListId);
            if (PriceListDetailXpo == null)
            {
                throw new Exception("The PriceListDetail with the specified PriceListDetailId does not exist");
            }
            return MapXpoToDto(PriceListDetailXpo);
        }

        /// <summary>
        /// Matches through the PriceListId and ProductId references; if the product has several
        /// start dates in that list, only the first row found is returned.
        /// </summary>
        public async Task<PriceListDetailDto> GetAsync(int priceListId, string productId)
        {
            var priceListDetailXpo = await unitOfWork.Query<ZalleVel.MELRATRA.PriceListsDetails>().FirstOrDefaultAsync(x => x.PriceListId.PriceListId == priceListId && x.ProductId.ProductId == productId);
            if (priceListDetailXpo == null)
            {
                throw new Exception("The PriceListDetail with the specified PriceListId or ProductId does not exist");
            }
            return MapXpoToDto(priceListDetailXpo);
        }
        public async Task<List<PriceListDetailDto>> GetListAsync(PriceListFilter filter)
        {
            var query = unitOfWork.Query<PriceListsDetails>().AsQueryable();

            // The filters combine with AND; both date bounds are inclusive, and a null bound
            // leaves that side open.
            if (filter.FromDate.HasValue)
            {
                query = query.Where(x => x.ModifyTime >= filter.FromDate.Value);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.ModifyTime <= filter.ToDate.Value);
            }

            // A PriceListId of 0 means no price list filter.
            if (filter.PriceListId != 0)
            {
                query = query.Where(x => x.PriceListId.PriceListId == filter.PriceListId);
            }


            if (!string.IsNullOrEmpty(filter.SourceStoreCode))
            {
                // An unknown store code, or a store with no B2C price list, yields an empty list.
                var storeEntity = await unitOfWork.Query<ZalleVel.MELRATRA.Stores>()
                        .FirstOrDefaultAsync(x => x.Code == filter.SourceStoreCode);
                if (storeEntity == null)
                {
                    return new List<PriceListDetailDto>();
                }

                // Obtener la lista de precios B2C Price List ID relacionada con la tienda
                var b2CStoreEntity = await unitOfWork.Query<ZalleVel.MELRATRA.B2CPriceLists>()
                        .FirstOrDefaultAsync(x => x.StoreId.StoreId == storeEntity.StoreId);
                // If the store has several B2CPriceLists rows, only the first one found is used.
                if (b2CStoreEntity == null)
                {
                    return new List<PriceListDetailDto>();
                }

                // Filtrar los detalles de productos según el B2C Price List ID
                query = query.Where(x => x.PriceListId == b2CStoreEntity.PriceListId);
            }



            // Results come back oldest ModifyTime first.
            var PriceListDetailXpo = await query.OrderBy(x => x.ModifyTime).ToListAsync();

            var priceListsDetailDto = PriceListDetailXpo
                .Select(x => { return MapXpoToDto(x); })
                .ToList();

            return priceListsDetailDto;
        }

        /// <summary>
        /// Copies only the ids out of the PriceListId and ProductId references; ProductCode,
        /// PriceListCode and ExternalCode are never filled in the returned DTO.
        /// </summary>
        public PriceListDetailDto MapXpoToDto(ZalleVel.MELRATRA.PriceListsDetails entity)
        {
            return new PriceListDetailDto
            {
                PriceListId = entity.PriceListId.PriceListId,
                ProductId = entity.ProductId.ProductId,
                Price = entity.Price,
                ModifyTime = entity.ModifyTime,
                StartDate = entity.StartDate,
                EndDate = entity.EndDate,
            };
        }



        /// <summary>
        /// All lookups and checks run before any field is set, so a missing product or price list
        /// throws before any change is made.
        /// </summary>
        public async Task<PriceListDetailDto> CreateUpdateAsync(PriceListDetailDto priceListDetailDto)
        {
            if (priceListDetailDto == null)
            {
                throw new ArgumentException("PriceListDetailDto cannot be null");
            }

            // Initialize Product
            Products product;
            // ProductId takes precedence over ProductCode: when both are set, only ProductId is
            // looked up, and an unknown id throws even if the code would match.
            if (!string.IsNullOrEmpty(priceListDetailDto.ProductId))
            {
                product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.ProductId == priceListDetailDto.ProductId);
                if (product == null)
                {
                    throw new Exception($"Product not found with ProductId {priceListDetailDto.ProductId}");
                }
            }
            else if (!string.IsNullOrEmpty(priceListDetailDto.ProductCode))
            {
                product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == priceListDetailDto.ProductCode);
                if (product == null)
                {
                    throw new Exception($"Product not found with Code {priceListDetailDto.ProductCode}");
                }
            }
            else
            {
                throw new Exception("ProductId or ProductCode is mandatory");
            }

            // Initialize PriceList
            PriceLists priceList;
            // The price list follows the same precedence: any PriceListId value, even 0, is looked
            // up instead of PriceListCode.
            if (priceListDetailDto.PriceListId.HasValue)
            {
                priceList = await unitOfWork.Query<PriceLists>().FirstOrDefaultAsync(x => x.PriceListId == priceListDetailDto.PriceListId);
                if (priceList == null)
                {
                    throw new Exception($"PriceList not found with PriceListId {priceListDetailDto.PriceListId}");
                }
            }
            else if (!string.IsNullOrEmpty(priceListDetailDto.PriceListCode))
            {
                priceList = await unitOfWork.Query<PriceLists>().FirstOrDefaultAsync(x => x.Code == priceListDetailDto.PriceListCode.ToString());
                if (priceList == null)
                {
                    throw new Exception($"PriceList not found with Code {priceListDetailDto.PriceListCode}");
                }
            }
            else
            {
                throw new Exception("PriceListId or PriceListCode is mandatory");
            }


            // StartDate is part of the match, so saving the same product and price list with two
            // different start dates leaves two rows; the second save does not overwrite the first.
            PriceListsDetails priceListsDetailXpo = await unitOfWork.Query<PriceListsDetails>().FirstOrDefaultAsync(x => x.ProductId == product && x.PriceListId == priceList && x.StartDate == priceListDetailDto.StartDate);
            if (priceListsDetailXpo == null)
            {
                priceListsDetailXpo = new PriceListsDetails(unitOfWork);
            }

            priceListsDetailXpo.PriceListId = priceList;
            priceListsDetailXpo.ProductId = product;
            priceListsDetailXpo.Price = priceListDetailDto.Price;
            priceListsDetailXpo.StartDate = priceListDetailDto.StartDate;
            priceListsDetailXpo.EndDate = priceListDetailDto.EndDate;
            priceListsDetailXpo.ExternalCode = priceListDetailDto.ExternalCode;
            // Each save stamps the local server time, so the row moves into later GetListAsync
            // date windows.
            priceListsDetailXpo.ModifyTime = DateTime.Now;
            await unitOfWork.CommitChangesAsync();

            // Returns the DTO as passed in; nothing is read back from the saved row.
            return priceListDetailDto;
        }

        /// <summary>
        /// Matches on price list and product only, not on start date. When several rows share the
        /// pair, one call deletes only the first one found. It commits only when a row was deleted,
        /// and it does nothing when no row matches.
        /// </summary>
        public async Task DeleteAsync(int priceListId, string productId)
        {
            var priceListDetail = await unitOfWork.Query<PriceListsDetails>().FirstOrDefaultAsync(x => x.PriceListId.PriceListId == priceListId && x.ProductId.ProductId == productId);
            if (priceListDetail != null)
            {
                unitOfWork.Delete(priceListDetail);
                await unitOfWork.CommitChangesAsync();
            }
        }
    }
}
