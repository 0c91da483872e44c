/*
 * Reads and writes color records through the shared unit of work, converting between stored Colors
 * objects and ColorDto. Reads turn each stored color into a dto that carries its group's code.
 * Writes resolve the group code against a group collection created with the service, find an
 * existing color by Code or else by ExternalId, copy the dto's fields and commit.
 */
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.Extensions;
using SydaBex.Models.InterfaceModels;
using DevExpress.Xpo.DB.Helpers;

namespace SydaBex.Services
{
    public class ColorService : BaseService, ICruService<ColorDto, int, DateListFilter>
    {
        /// <summary>
        /// Bound to the same unit of work when the service is built; CreateUpdateAsync filters it
        /// in memory by group code and takes the first match.
        /// </summary>
        private XPCollection<ColorGroups> colorGroups;
        public ColorService(UnitOfWork unitOfWork) : base(unitOfWork) { 
            colorGroups = new XPCollection<ColorGroups>(unitOfWork);
        }

        public async Task<ColorDto> GetAsync(int id)
        {
            var colorXpo = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.ColorId == id);

            if (colorXpo == null)
            {
                throw new Exception("The following color does not exist");
            }
            return MapXpoToDto(colorXpo);
        }

        public async Task<List<ColorDto>> GetListAsync(DateListFilter filter){
            var colorDto = (await unitOfWork.Query<Colors>().ToListAsync()).Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();
            return colorDto;
        }


        /// <summary>
        /// Reads ColorGroupId.Code directly, so every color passed in must have a group.
        /// </summary>
        private ColorDto MapXpoToDto(Colors colorXpo){
            var colorDto = new ColorDto(){
                ExternalId = colorXpo.ExternalCode,
                ColorId = colorXpo.ColorId,
                Code = colorXpo.Code,
                Name = colorXpo.Name,
                ColorGrupCode = colorXpo.ColorGroupId.Code,
            };
            return colorDto;
        }
        
        public async Task<ColorDto> CreateUpdateAsync(ColorDto colorDto){

            if (colorDto == null){
                throw new ArgumentException("ColorDto cannot be null");
            }
            if (String.IsNullOrWhiteSpace(colorDto.ColorGrupCode))
            {
                throw new ArgumentException("ColorGrupCode cannot be null or empty.");
            }
            var colorGroup = colorGroups.FirstOrDefault(x => x.Code == colorDto.ColorGrupCode);
            if (colorGroup == null)
            {
                throw new ArgumentException("ColorGrupCode does not match any color group.");
            }
            Colors? color = null;
            // Code takes priority. When Code is set, ExternalId is not used for the lookup even if
            // no color has that Code, and a new color is created instead.
            if (colorDto.Code != null)
            {
                color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.Code == colorDto.Code);
            }else if (colorDto.ExternalId != null)
            {
                color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.ExternalCode == colorDto.ExternalId);
            }

            if (color == null){
                color = new Colors(unitOfWork);
            }
            
            // The dto's values overwrite the stored ones as given, including nulls.
            color.ExternalCode = colorDto.ExternalId;
            color.Code = colorDto.Code;
            color.Name = colorDto.Name;

            // The group was resolved above; an unknown group code is rejected before any change.
            color.ColorGroupId = colorGroup;
            await unitOfWork.CommitChangesAsync();
            // Returns the dto it received; for a newly created color, ColorId stays as the caller
            // sent it.
            return colorDto;

        }

    }
}
