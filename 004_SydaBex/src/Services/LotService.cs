/*
 * Reads and writes lots, which are stored as Seasons rows with SeasonType 0, and can attach a
 * lot-specific barcode to an existing product. Reads use the UnitOfWork passed to the constructor.
 * CreateUpdateAsync opens its own UnitOfWork and hands it to AssignLotToProduct, so both commits
 * go through that one session. A lot's ExternalId on the way out is its SeasonId as text, the form
 * GetAsync expects back.
 */
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using DevExpress.Xpo;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class LotService : BaseService, ICruService<LotDto, string, DateListFilter>
    {
        public LotService(UnitOfWork unitOfWork) : base(unitOfWork) { }

        public async Task<LotDto> GetAsync(string id)
        {
            // Matches on the SeasonId converted to text, so id must be the same string MapXpoToDto
            // puts in ExternalId; no match throws.
            var lotXpo = await unitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.SeasonId.ToString() == id);

            if (lotXpo == null)
            {
                throw new Exception("No Season found with this Id");
            }

            return MapXpoToDto(lotXpo);
        }

        public async Task<List<LotDto>> GetListAsync(DateListFilter filter)
        {
            // Loads every season and filters in memory, returning only SeasonType 0, the type
            // CreateUpdateAsync writes.
            var seasonsXpo = await unitOfWork.Query<Seasons>().ToListAsync();
            return seasonsXpo.Where(s => s.SeasonType == 0).Select(x => MapXpoToDto(x)).ToList();
        }

        private LotDto MapXpoToDto(Seasons lotXpo)
        {
            return new LotDto()
            {
                ExternalId = lotXpo.SeasonId.ToString(),
                Name = lotXpo.Name
            };
        }

        public async Task<LotDto> CreateUpdateAsync(LotDto lotDto)
        {
            // validate
            if (lotDto == null)
            {
                throw new ArgumentException("LotDto cannot be null");
            }

            // A fresh UnitOfWork is used instead of the shared one and is disposed when the method
            // ends, after both commits.
            using (var localUnitOfWork = new UnitOfWork())
            {
                Seasons? lotXpo;

                // LotId takes priority; with only ExternalId set, the existing season is looked up
                // by Name; with neither, the call fails before anything is written.
                if (lotDto.LotId != null)
                {
                    lotXpo = await localUnitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.SeasonId == lotDto.LotId);
                }
                else if (!string.IsNullOrEmpty(lotDto.ExternalId))
                {
                    lotXpo = await localUnitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.Name == lotDto.Name);
                }
                else
                {
                    throw new Exception("LotId or ExternalId are mandatory");
                }

                if (lotXpo == null)
                {
                    lotXpo = new Seasons(localUnitOfWork);


                    // get the next unused code
                    var max = await localUnitOfWork.Query<Seasons>().Select(s => (int?)s.SeasonId).MaxAsync();
                    int nextCode = (max ?? 0) + 1; // if null then 0 + 1

                    lotXpo.Code = nextCode.ToString("D5");
                }

                lotXpo.Name = lotDto.Name;
                // SeasonYear comes from the clock at save time, not from StartDate, and SeasonType
                // 0 keeps the row visible to GetListAsync.
                lotXpo.SeasonYear = (short)DateTime.Now.Year;
                lotXpo.SeasonType = 0;
                lotXpo.IsEnabled = true;
                lotXpo.StartDate = lotDto.StartDate;
                lotXpo.EndDate = lotDto.EndDate;
                lotXpo.SaleEndDate = lotDto.SaleEndDate;

                // The season is committed before the barcode step, so an unknown product barcode
                // later throws but leaves the season saved.
                await localUnitOfWork.CommitChangesAsync();

                if (!string.IsNullOrEmpty(lotDto.ProductBarcode))
                {
                    await AssignLotToProduct(localUnitOfWork, lotXpo, lotDto.ProductBarcode, lotDto.LotBarcode);
                }

                // Returns the caller's object unchanged; the generated Code and SeasonId are not
                // copied into it.
                return lotDto;
            }
        }

        private async Task AssignLotToProduct(UnitOfWork localUnitOfWork, Seasons lotXpo, string productBarcode, string lotBarcode)
        {
            var productStyleBarcode = await localUnitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == productBarcode);

            if (productStyleBarcode == null)
            {
                throw new Exception($"Product Barcode {productBarcode} was not found");
            }

            if (lotBarcode == null)
            {
                // Without an explicit lot barcode, one is built from the product barcode and lot
                // name: product 800123 and lot L1 give "800123|L1".
                lotBarcode = $"{productBarcode}|{lotXpo.Name}";
            }

            var lotProductStyleBarcode = await localUnitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.Barcode == lotBarcode);

            // An existing row with that barcode is reused and overwritten, so repeating the call
            // updates it rather than adding a second one.
            if (lotProductStyleBarcode == null)
            {
                lotProductStyleBarcode = new StyleBarcodes(localUnitOfWork);
            }

            lotProductStyleBarcode.Barcode = lotBarcode;
            // The lot barcode inherits the product's style and barcode type, is not the default
            // barcode, and points at the lot's season.
            lotProductStyleBarcode.StyleId = productStyleBarcode.StyleId;
            lotProductStyleBarcode.IsDefault = false;
            lotProductStyleBarcode.BarcodeTypeId = productStyleBarcode.BarcodeTypeId;
            lotProductStyleBarcode.SeasonId = lotXpo;

            await localUnitOfWork.CommitChangesAsync();
        }
    }
}
