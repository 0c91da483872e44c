/*
 * Reads and saves size class rows through an XPO unit of work as SizeClassDto objects. Reads map
 * SizeClasses rows with MapXpoToDto. A save upserts a row keyed on Code that holds only Code and
 * Name, then commits.
 */
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

using DevExpress.Xpo;

namespace SydaBex.Services
{
    public class SizeClassService : BaseService, ICruService<SizeClassDto, string, DateListFilter>
    {
        public SizeClassService(UnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        /// <summary>
        /// Matches the stringified SizeClassId against id and throws when no row has it.
        /// </summary>
        public async Task<SizeClassDto> GetAsync(string id)
        {
            var result = await unitOfWork.Query<SizeClasses>().FirstOrDefaultAsync(x => x.SizeClassId.ToString() == id);
            if (result == null)
            {
                throw new Exception("No SizeClass found with this Id");
            }
            return MapXpoToDto(result);

        }

        public async Task<List<SizeClassDto>> GetListAsync(DateListFilter input)
        {
            var result = await unitOfWork.Query<SizeClasses>().ToListAsync();
            return result.Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();
        }

        /// <summary>
        /// ExternalId is filled from SizeClassId, while saves match ExternalId against Code.
        /// </summary>
        private SizeClassDto MapXpoToDto(SizeClasses sizeClassXpo)
        {
            return new SizeClassDto
            {
                ExternalId = sizeClassXpo.SizeClassId.ToString(),
                Name = sizeClassXpo.Name
            };

        }

        public async Task<SizeClassDto> CreateUpdateAsync(SizeClassDto sizeClassDto)
        {
            if (sizeClassDto == null)
            {
                throw new ArgumentException("SizeClassDto cannot be null");
            }
            // When no row has this Code, a new SizeClasses object is created in the unit of work
            // and inserted by the commit below.
            var sizeClass = await unitOfWork.Query<SizeClasses>().FirstOrDefaultAsync(x => x.Code == sizeClassDto.ExternalId);
            if (sizeClass == null)
            {
                sizeClass = new SizeClasses(unitOfWork);
            }
            sizeClass.Code = sizeClassDto.ExternalId;
            sizeClass.Name = sizeClassDto.Name;
            await unitOfWork.CommitChangesAsync();
            // Returns the DTO passed in, not the stored row.
            return sizeClassDto;
        }
    }
}
