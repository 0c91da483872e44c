/*
 * Reads voucher generators by numeric id, or all at once, and maps id, code, name, category code
 * and enabled flag into a dto. CreateUpdateWithVoucherTypeAsync upserts by VoucherGeneratorId and
 * also stores a voucher type string that is passed separately. That voucher type never appears in
 * the dtos produced here. A missing id on read is reported through utilityService, which comes
 * from BaseService.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using StorEvoShop.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class VoucherGeneratorService:BaseService, IReadOnlyService<VoucherGeneratorDto,int,DateListFilter>
    {
        public VoucherGeneratorService(UnitOfWork unitOfWork) : base(unitOfWork) { }
        public async Task<VoucherGeneratorDto> GetAsync(int id)
        {
            VoucherGenerators voucherGeneratorXpo =await unitOfWork.Query<VoucherGenerators>().FirstOrDefaultAsync(x=>x.VoucherGeneratorId == id);
            if(voucherGeneratorXpo == null)
            {
                // This relies on RaiseEntityNotExists throwing, as UtilityService's version does,
                // so the mapper is not reached with null. The message reads, for example,
                // "VoucherGenerator.Id with ExternalId 5 does not exist in MELRATRA".
                utilityService.RaiseEntityNotExists("VoucherGenerator.Id", id.ToString());
            }
            return MapXpoToDto(voucherGeneratorXpo);
        }

        /// <summary>
        /// The filter is not used; every generator is returned.
        /// </summary>
        public async Task<List<VoucherGeneratorDto>> GetListAsync(DateListFilter filter)
        {
            return (await unitOfWork.Query<VoucherGenerators>().ToListAsync())
                .Select(x => MapXpoToDto(x))
                .ToList();
        }

        private VoucherGeneratorDto MapXpoToDto(VoucherGenerators voucherGeneratorXPO)
        {
            return new VoucherGeneratorDto()
            {
                VoucherGeneratorId = voucherGeneratorXPO.VoucherGeneratorId,
                Code = voucherGeneratorXPO.Code,
                Name = voucherGeneratorXPO.Name,
                CategoryCode = voucherGeneratorXPO.CategoryCode,
                IsEnabled = voucherGeneratorXPO.IsEnabled
            };
        }

        public async Task<VoucherGeneratorDto> CreateUpdateWithVoucherTypeAsync(VoucherGeneratorDto voucherGeneratorDto, string voucherType)
        {
            var xpoVoutcherGenerator = await unitOfWork.Query<VoucherGenerators>().FirstOrDefaultAsync(x=>x.VoucherGeneratorId == voucherGeneratorDto.VoucherGeneratorId);
            if(xpoVoutcherGenerator == null)
            {
                xpoVoutcherGenerator = new VoucherGenerators(unitOfWork);
            }
            // The key comes from the dto, so a new generator is stored under the caller's id
            // rather than a generated one.
            xpoVoutcherGenerator.VoucherGeneratorId = voucherGeneratorDto.VoucherGeneratorId;
            xpoVoutcherGenerator.Code = voucherGeneratorDto.Code;
            xpoVoutcherGenerator.Name = voucherGeneratorDto.Name;
            xpoVoutcherGenerator.CategoryCode = voucherGeneratorDto.CategoryCode;
            xpoVoutcherGenerator.IsEnabled = voucherGeneratorDto.IsEnabled;
            // VoucherType comes only from the separate argument, because the dto has no such
            // field.
            xpoVoutcherGenerator.VoucherType = voucherType;

            await unitOfWork.CommitChangesAsync();
            // The input dto is returned unchanged, without the voucher type.
            return voucherGeneratorDto;
        }
    }
}
