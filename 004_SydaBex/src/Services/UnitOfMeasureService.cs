/*
 * Reads and upserts units of measure through the inherited UnitOfWork. Reads compare the requested
 * id with the string form of UnitOfMeasureId and return a dto that carries that id as ExternalId,
 * plus Name. Writes find a unit by Code or create one, set Code and Name, commit, and hand back
 * the input dto unchanged.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class UnitOfMeasureService : BaseService, ICruService<UnitOfMeasureDto,string,DateListFilter>
    {
        public UnitOfMeasureService(UnitOfWork unitOfWork) : base(unitOfWork) { }
        public async Task<UnitOfMeasureDto> GetAsync(string id)
        {
            // The key is compared as text, so id "7" matches UnitOfMeasureId 7. A miss raises a
            // plain Exception.
            var entity = await unitOfWork.Query<UnitsOfMeasure>().FirstOrDefaultAsync(x => x.UnitOfMeasureId.ToString() == id);
            if(entity == null)
            {
                throw new Exception("No Season found with this Id");
            }
            return MapXpoToDto(entity);
        }
        /// <summary>
        /// The filter is ignored, and every unit is loaded and mapped.
        /// </summary>
        public async Task<List<UnitOfMeasureDto>> GetListAsync(DateListFilter filter)
        {
            return (await unitOfWork.Query<UnitsOfMeasure>().ToListAsync())
                .Select(x => MapXpoToDto(x))
                .ToList();
        }
        /// <summary>
        /// Code is not copied, so dtos from the read methods carry no Code.
        /// </summary>
        private UnitOfMeasureDto MapXpoToDto(UnitsOfMeasure unitsOfMeasureXpo)
        {
            return new UnitOfMeasureDto()
            {
                ExternalId = unitsOfMeasureXpo.UnitOfMeasureId.ToString(),
                Name = unitsOfMeasureXpo.Name,
            };
        }

        public async Task<UnitOfMeasureDto> CreateUpdateAsync(UnitOfMeasureDto unitOfMeasureDto)
        {
            if (unitOfMeasureDto == null)
            {
                throw new ArgumentException("UnitOfMeasureDto cannot be null");
            }
            // Matches an existing unit by comparing Code with the dto's Code, the same
            // field that is then written.
            var unitOfMeasureXpo = await unitOfWork.Query<UnitsOfMeasure>().FirstOrDefaultAsync(x => x.Code == unitOfMeasureDto.Code);
            if(unitOfMeasureXpo == null)
            {
                unitOfMeasureXpo = new UnitsOfMeasure(unitOfWork);
            }

            unitOfMeasureXpo.Code = unitOfMeasureDto.Code;
            unitOfMeasureXpo.Name = unitOfMeasureDto.Name;

            await unitOfWork.CommitChangesAsync();

            
            // The caller's dto is returned as it arrived; nothing from the saved entity, such as
            // its id, is copied back.
            return unitOfMeasureDto;
        }
    }
}
