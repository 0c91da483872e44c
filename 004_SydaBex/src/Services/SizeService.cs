/*
 * Reads and saves size rows through an XPO unit of work as SizeDto objects, and each size belongs
 * to a size class. Reads map Sizes rows together with their class's code and name. A save first
 * requires the referenced size class to exist, then upserts the size keyed on its own code within
 * that class, and commits.
 */
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

using DevExpress.Xpo;

namespace SydaBex.Services
{
    public class SizeService : BaseService, ICruService<SizeDto, string, DateListFilter>
    {
        public SizeService(UnitOfWork unitOfWork) : base(unitOfWork)
        {

        }
        /// <summary>
        /// Matches on Code rather than a row id, and throws when no size has it.
        /// </summary>
        public async Task<SizeDto> GetAsync(string code)
        {
            var result = await unitOfWork.Query<Sizes>().FirstOrDefaultAsync(x => x.Code.ToString() == code);
            if (result == null)
            {
                throw new Exception("No Size found with this code");
            }
            return MapXpoToDto(result);
        }

        public async Task<List<SizeDto>> GetListAsync(DateListFilter filter)
        {
            var result = await unitOfWork.Query<Sizes>().ToListAsync();
            return result.Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();
        }

        /// <summary>
        /// Reads Code and Name through the SizeClassId reference, so each size comes back with its
        /// class's code and name.
        /// </summary>
        private SizeDto MapXpoToDto(Sizes sizeXpo)
        {
            return new SizeDto()
            {
                SizeClassCode = sizeXpo.SizeClassId.Code,
                SizeClassName = sizeXpo.SizeClassId.Name,
                SizeRangePrice = sizeXpo.SizeRangePrice,
                Code = sizeXpo.Code,
                Name = sizeXpo.Name,
                SizeOrder = sizeXpo.SizeOrder,
            };
        }

        public async Task<SizeDto> CreateUpdateAsync(SizeDto sizeDto)
        {
            if (sizeDto == null)
            {
                throw new ArgumentException("SizeDto cannot be null");
            }
            // The class must exist before the size is written. An unknown SizeClassCode throws,
            // and nothing from this call is committed.
            var sizeClassId = await unitOfWork.Query<SizeClasses>().FirstOrDefaultAsync(x => x.Code == sizeDto.SizeClassCode);
            if (sizeClassId == null)
            {
                throw new Exception($"Size ClassId {sizeDto.SizeClassCode} not found in Ipos");
            }
            // Code alone is not unique here. The same size code under two classes gives two rows,
            // so both codes pick the row to update.
            var size = await unitOfWork.Query<Sizes>().FirstOrDefaultAsync(x => x.Code == sizeDto.Code && x.SizeClassId.Code == sizeDto.SizeClassCode);
            if (size == null)
            {
                size = new Sizes(unitOfWork);
            }

            size.Code = sizeDto.Code;
            size.Name = sizeDto.Name;
            size.SizeClassId = sizeClassId;
            // A null SizeRangePrice is stored as 1.
            size.SizeRangePrice = sizeDto.SizeRangePrice ?? 1;
            // The order is written only when the incoming order is non-null and above zero.
            // In every other case the stored order stays as it is.
            if (sizeDto.SizeOrder != null && sizeDto.SizeOrder > 0)
            {
                size.SizeOrder = sizeDto.SizeOrder;
            }
            await unitOfWork.CommitChangesAsync();
            return sizeDto;
        }
    }



}
