/*
 * Reads and saves season rows through an XPO unit of work as SeasonDto objects. Reads map each
 * Seasons row with MapXpoToDto. A save looks a row up by Code, creates one when none matches,
 * copies the DTO onto it and commits.
 */
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

using DevExpress.Xpo;

namespace SydaBex.Services
{
    public class SeasonService : BaseService, ICruService<SeasonDto, string, DateListFilter>
    {
        public SeasonService(UnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        /// <summary>
        /// Throws rather than returning null when no SeasonId matches.
        /// </summary>
        public async Task<SeasonDto> GetAsync(string id)
        {
            var result = await unitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.SeasonId.ToString() == id);
            if (result == null)
            {
                throw new Exception("No Season found with this Id");
            }
            return MapXpoToDto(result);

        }

        public async Task<List<SeasonDto>> GetListAsync(DateListFilter filter)
        {
            var result = await unitOfWork.Query<Seasons>().ToListAsync();
            return result.Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();
        }

        /// <summary>
        /// Copies only SeasonId, as ExternalId, and Name.
        /// </summary>
        public SeasonDto MapXpoToDto(Seasons seasonXpo)
        {
            return new SeasonDto
            {
                ExternalId = seasonXpo.SeasonId.ToString(),
                Name = seasonXpo.Name
            };

        }

        public async Task<SeasonDto> CreateUpdateAsync(SeasonDto seasonDto)
        {
            if (seasonDto == null)
            {
                throw new ArgumentException("SeasonDto cannot be null");
            }
            // ExternalId is the upsert key and is matched against Code, not SeasonId.
            var season = await unitOfWork.Query<Seasons>().FirstOrDefaultAsync(x => x.Code == seasonDto.ExternalId);
            if (season == null)
            {
                season = new Seasons(unitOfWork);
            }
            season.Code = seasonDto.ExternalId;
            season.SeasonYear = seasonDto.Year;
            season.Name = seasonDto.Name;
            // A null SeasonType is stored as 1, while a 3 is stored as 3.
            season.SeasonType = seasonDto.SeasonType ?? 1;
            // Each save re-enables the row.
            season.IsEnabled = true;
            season.StartDate = seasonDto.StartDate;
            season.EndDate = seasonDto.EndDate;
            await unitOfWork.CommitChangesAsync();
            // The caller gets back its own DTO, not the stored row.
            return seasonDto;
        }
    }
}
