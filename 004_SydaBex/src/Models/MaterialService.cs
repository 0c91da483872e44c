/*
 * Reads and upserts material records through a caller-supplied XPO unit of work, mapping each
 * Materials entity to a code-and-name DTO. Code acts as the key. GetAsync throws when no entity
 * matches, and CreateUpdateAsync updates the matching entity or creates one, then commits. Every
 * method uses the one unit of work passed to the base service, so a commit also saves any other
 * pending changes tracked on it.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Models
{
    public class MaterialService: BaseService, ICruService<MaterialDto, string, DateListFilter>
    {
        /// <summary>
        /// Collection of Materials bound to the same unit of work, built once in the constructor.
        /// </summary>
        private XPCollection<ZalleVel.MELRATRA.Materials> originCountries;

        public MaterialService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            originCountries = new XPCollection<ZalleVel.MELRATRA.Materials>(unitOfWork);
        }

        public async Task<MaterialDto> GetAsync(string id)
        {
             // Code must match exactly. A missing code raises a general Exception rather than
             // returning null.
             var materials = await unitOfWork.Query<ZalleVel.MELRATRA.Materials>().FirstOrDefaultAsync(x => x.Code == id);
            if (materials == null)
            {
                throw new Exception("The following color does not exist");
            }
            return MapXpoToDto(materials);
        }

        public async Task<List<MaterialDto>> GetListAsync(DateListFilter filter)
        {
            // The filter argument is not consulted, so every Materials row is loaded and mapped.
            var data =  await (unitOfWork.Query<ZalleVel.MELRATRA.Materials>()).ToListAsync();

            return data.Select(x => {
           return MapXpoToDto(x);
            }).ToList();
        }

         private MaterialDto MapXpoToDto(ZalleVel.MELRATRA.Materials originCountriesXpo){
            return new MaterialDto
            {
                Code = originCountriesXpo.Code,
                Name = originCountriesXpo.Name
            };
        }
             public async Task<MaterialDto> CreateUpdateAsync(MaterialDto materialDto)
        {
            if (materialDto == null)
            {
                throw new ArgumentException("MaterialDto cannot be null");
            }

            // Whitespace-only codes are rejected as well, because Code is the key for the lookup
            // below.
            if (string.IsNullOrWhiteSpace(materialDto.Code))
            {
                throw new ArgumentException("Origin Country Code cannot be null or empty.");
            }

            ZalleVel.MELRATRA.Materials origincountries = null;

            if(materialDto.Code != null){
                origincountries = await unitOfWork.Query<Materials>().FirstOrDefaultAsync(x => x.Code == materialDto.Code);
            }

            // No entity has this code yet. Constructing it with the unit of work registers it for
            // the commit below.
            if (origincountries == null)
            {
                origincountries = new ZalleVel.MELRATRA.Materials(unitOfWork);
            }

            // Both fields are overwritten, so a null Name in the DTO clears the stored name.
            origincountries.Code = materialDto.Code;
            origincountries.Name = materialDto.Name;

            // Persists the insert or update together with anything else pending on the unit of
            // work.
            await unitOfWork.CommitChangesAsync();

            // Returns the input DTO as given, not a fresh mapping of the saved entity.
            return materialDto;
        }
    }
}
