/*
 * Reads, lists and saves goods-receipt documents through XPO, converting between persisted
 * EntranceGoods objects with their order-detail lines and the EntranceGoodsDto shape. GetAsync and
 * GetListAsync load entities and pass each one through MapXpoToDto, which runs its own season
 * lookup for every detail line. CreateUpdateAsync finds or creates the receipt by id, copies the
 * header fields, resolves store, style and season by code, and merges the detail lines. It then
 * maps the result and only afterwards commits. Every query, new object and commit goes through the
 * one UnitOfWork given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SydaBex.Interfaces;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using DevExpress.Data.Extensions;
using DevExpress.DataProcessing;
using DevExpress.Data.Filtering;
using System.Linq.Expressions;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class EntranceGoodService : BaseService, ICruService<EntranceGoodsDto, Guid, DateStoreListFilter>
    {
        /// <summary>
        /// The unit of work is passed to BaseService, and every query and new object in this class
        /// uses it.
        /// </summary>
        public EntranceGoodService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// When no receipt has this id, this throws a plain Exception instead of returning null.
        /// </summary>
        public async Task<EntranceGoodsDto> GetAsync(Guid id)
        {
            var entranceGood = await unitOfWork.Query<EntranceGoods>()
            .FirstOrDefaultAsync(x => x.EntranceGoodsId == id);

            if (entranceGood == null)
            {
                throw new Exception("The following entranceGood does not exist");
            }

            return await MapXpoToDto(entranceGood);
        }

        /// <summary>
        /// Each filter applies only when it is set, and the results are sorted by creation time,
        /// oldest first.
        /// </summary>
        public async Task<List<EntranceGoodsDto>> GetListAsync(DateStoreListFilter filter)
        {
            var query = unitOfWork.Query<EntranceGoods>().AsQueryable();

            if (filter.FromDate.HasValue)
            {
                // Both date bounds are inclusive, so a receipt created exactly at FromDate or
                // ToDate is kept.
                query = query.Where(x => x.CreateTime >= filter.FromDate);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.CreateTime <= filter.ToDate);
            }

            if (!string.IsNullOrEmpty(filter.DestinationStoreCode))
            {
                // This compares the related store's Code, so a null or empty code means no store
                // filter.
                query = query.Where(x => x.StoreId.Code == filter.DestinationStoreCode);
            }

            var entranceGoods = await query.OrderBy(x => x.CreateTime).ToListAsync();

            List<EntranceGoodsDto> entranceGoodsDto = new List<EntranceGoodsDto>();

            // Mapping is awaited one receipt at a time, and each detail line adds one season
            // query, so 10 receipts of 5 lines run 50 extra queries.
            foreach (var entranceGood in entranceGoods)
            {
                entranceGoodsDto.Add(await MapXpoToDto(entranceGood));
            }

            return entranceGoodsDto;
        }

        /// <summary>
        /// Accepts null: a null entity yields Guid.Empty, empty strings, DateTime.MinValue and no
        /// detail lines.
        /// </summary>
        private async Task<EntranceGoodsDto> MapXpoToDto(EntranceGoods entity)
        {
            var entranceGoodsOrderDetails = new List<EntranceGoodsOrderDetailDto>();

            if (entity?.EntranceGoodsOrderDetailsCollection != null && entity.EntranceGoodsOrderDetailsCollection.Count > 0)
            {
                foreach (var detail in entity.EntranceGoodsOrderDetailsCollection)
                {
                    // The detail holds the season key rather than a reference, so the code is
                    // fetched separately, and a missing season becomes an empty string.
                    var seasonCode = (await unitOfWork.Query<Seasons>()
                        .FirstOrDefaultAsync(x => x.SeasonId == detail.SeasonId))?.Code;

                    // Only the first barcode of the style is reported, and ArrivedQuantity is read
                    // back from RevealedQuantity.
                    entranceGoodsOrderDetails.Add(new EntranceGoodsOrderDetailDto
                    {
                        Barcode = detail.StyleId?.StyleBarcodesCollection?.FirstOrDefault()?.Barcode ?? string.Empty,
                        SeasonCode = seasonCode ?? "",
                        RowNumber = detail?.RowNumber ?? 0,
                        ArrivedQuantity = detail?.RevealedQuantity ?? 0,
                        EntranceGoodsOrderDetailId = detail?.EntranceGoodsOrderDetailId ?? Guid.Empty
                    });
                }
            }

            // DeliveryDocumentId is a reference, so its key is taken when it is present and
            // Guid.Empty otherwise.
            return new EntranceGoodsDto
            {
                EntranceGoodsId = entity != null ? entity.EntranceGoodsId : Guid.Empty,

                DocumentNumber = entity?.DocumentNumber ?? "",
                EntranceNumber = entity?.EntranceNumber ?? "",
                DocumentDate = entity?.DocumentDate ?? DateTime.MinValue,
                CertifyTime = entity?.CertifyTime ?? DateTime.MinValue,

                StoreCode = entity?.StoreId?.Code ?? "",

                EntranceGoodsOrderDetails = entranceGoodsOrderDetails,

               DeliveryDocumentId = entity?.DeliveryDocumentId != null? entity.DeliveryDocumentId.DeliveryDocumentId : Guid.Empty
            };
        }

        /// <summary>
        /// Works as an upsert keyed on EntranceGoodsId, and an id that matches no stored receipt
        /// creates a new one.
        /// </summary>
        public async Task<EntranceGoodsDto> CreateUpdateAsync(EntranceGoodsDto entranceGoodDto)
        {
            if (entranceGoodDto == null)
            {
                throw new ArgumentException("EntranceGoodDto cannot be null");
            }
            EntranceGoods entranceGoodXpo = null;
            entranceGoodXpo = await unitOfWork.Query<EntranceGoods>()
           .FirstOrDefaultAsync(x => x.EntranceGoodsId == entranceGoodDto.EntranceGoodsId);
            if (entranceGoodXpo == null)
            {
                entranceGoodXpo = new EntranceGoods(unitOfWork);
                entranceGoodXpo.CreateTime = DateTime.Now;
            }
            entranceGoodXpo.DocumentNumber = entranceGoodDto.DocumentNumber;
            entranceGoodXpo.EntranceNumber = entranceGoodDto.EntranceNumber;
            entranceGoodXpo.DocumentDate = entranceGoodDto.DocumentDate;
            entranceGoodXpo.CertifyTime = entranceGoodDto.CertifyTime;
            // Creation time is set only when the receipt is first created, so updates keep its
            // place within date-range listings.

            var store = await unitOfWork.Query<Stores>().Where(x => x.Code == entranceGoodDto.StoreCode)
            .FirstOrDefaultAsync();
            // An unknown store code sets the reference to null instead of failing, and the
            // read-back DTO then has an empty StoreCode.
            entranceGoodXpo.StoreId = store;
            // A null detail list leaves the existing lines untouched, and lines missing from the
            // incoming list are never removed.
            if (entranceGoodDto.EntranceGoodsOrderDetails != null)
            {
                foreach (var detail in entranceGoodDto.EntranceGoodsOrderDetails)
                {
                    
                    // An incoming line whose id matches an existing line updates that line; any
                    // other line becomes a new detail with a fresh id.
                    var entrenceGoodOrderDetailXpo = entranceGoodXpo.EntranceGoodsOrderDetailsCollection
                        .FirstOrDefault(x => detail.EntranceGoodsOrderDetailId != Guid.Empty && x.EntranceGoodsOrderDetailId == detail.EntranceGoodsOrderDetailId);
                    var isNewDetail = entrenceGoodOrderDetailXpo == null;
                    if (isNewDetail)
                    {
                        entrenceGoodOrderDetailXpo = new EntranceGoodsOrderDetails(unitOfWork);
                    }

                    var styleBarcode = await unitOfWork.Query<StyleBarcodes>()
                        .FirstOrDefaultAsync(x => x.Barcode == detail.Barcode);
                    // When the barcode matches nothing, an existing line keeps its previous style
                    // and a new line gets none; the season lookup below behaves the same way.
                    if (styleBarcode != null)
                    {
                        entrenceGoodOrderDetailXpo.StyleId = styleBarcode.StyleId;
                    }

                    var season = await unitOfWork.Query<Seasons>()
                        .FirstOrDefaultAsync(x => x.Code == detail.SeasonCode);
                    if (season != null)
                    {
                        entrenceGoodOrderDetailXpo.SeasonId = season.SeasonId;
                    }

                    entrenceGoodOrderDetailXpo.EntranceGoodsId = entranceGoodXpo;
                    if (isNewDetail)
                    {
                        // The caller's id for an unmatched line is discarded and replaced by this
                        // freshly generated one.
                        entrenceGoodOrderDetailXpo.EntranceGoodsOrderDetailId = Guid.NewGuid();
                    }
                    entrenceGoodOrderDetailXpo.RowNumber = detail.RowNumber;
                    entrenceGoodOrderDetailXpo.RevealedQuantity = detail.ArrivedQuantity;
                    // Both quantities take the arrived value, so 12 arrived sets revealed and
                    // document quantity to 12.
                    entrenceGoodOrderDetailXpo.DocumentQuantity = detail.ArrivedQuantity;
                    // Each line is given the currency whose id is "EUR", queried again for every
                    // line, and it stays null if that currency is absent.
                    entrenceGoodOrderDetailXpo.OrderCurrencyId = await unitOfWork.Query<Currencies>()
            .Where(x => x.CurrencyId == "EUR").FirstOrDefaultAsync();

                    if (isNewDetail)
                    {
                        // Only new lines are added, because matched lines already belong to the
                        // collection.
                        entranceGoodXpo.EntranceGoodsOrderDetailsCollection.Add(entrenceGoodOrderDetailXpo);
                    }
                }
            }


            // The returned DTO is built from the in-memory objects before the commit.
            var outputDto = await MapXpoToDto(entranceGoodXpo);

            await unitOfWork.CommitChangesAsync();
            // Writes the stored receipt's id back into the caller's DTO, so the input object also
            // carries the id after a create.
            entranceGoodDto.EntranceGoodsId = entranceGoodXpo.EntranceGoodsId;
            return outputDto;
        }
    }
}
