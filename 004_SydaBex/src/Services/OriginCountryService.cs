/*
 * Reads and saves origin countries keyed by Code. Reads map each XPO row to a DTO with Code and
 * Name. CreateUpdateAsync inserts or updates the row with the given Code and then commits the unit
 * of work shared through the base constructor.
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
using NLog.Config;

namespace SydaBex.Services
{
    public class OriginCountryService : BaseService, ICruService<OriginCountryDto, string, DateListFilter>
    {
        private XPCollection<ZalleVel.MELRATRA.OriginCountries> originCountries;

        public OriginCountryService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            originCountries = new XPCollection<ZalleVel.MELRATRA.OriginCountries>(unitOfWork);
        }

        /// <summary>
        /// Matches on Code, and a missing code throws a plain Exception rather than returning null.
        /// </summary>
        public async Task<OriginCountryDto> GetAsync(string id)
        {
            var originCountriesXpo = await unitOfWork.Query<ZalleVel.MELRATRA.OriginCountries>().FirstOrDefaultAsync(x => x.Code == id);
            if (originCountriesXpo == null)
            {
                throw new Exception("The following color does not exist");
            }
            return MapXpoToDto(originCountriesXpo);
        }

        public async Task<List<OriginCountryDto>> GetListAsync(DateListFilter filter)
        {
            // Loads every origin country row into memory first, then maps each one to a DTO.
            return (await unitOfWork.Query<ZalleVel.MELRATRA.OriginCountries>().ToListAsync())
                            .Select(x => { return MapXpoToDto(x); })
                            .ToList();
        }

        private OriginCountryDto MapXpoToDto(OriginCountries originCountriesXpo)
        {
            return new OriginCountryDto
            {
                Code = originCountriesXpo.Code,
                Name = originCountriesXpo.Name
            };
        }

        /// <summary>
        /// Works as an upsert by Code: a row with that code is updated, otherwise a new row is
        /// created in the unit of work. A null DTO and a null, empty or whitespace-only code are
        /// refused before any query runs.
        /// </summary>
        public async Task<OriginCountryDto> CreateUpdateAsync(OriginCountryDto originCountryDto)
        {
            if (originCountryDto == null)
            {
                throw new ArgumentException("OriginCountryDto cannot be null");
            }

            if (string.IsNullOrWhiteSpace(originCountryDto.Code))
            {
                throw new ArgumentException("Origin Country Code cannot be null or empty.");
            }

            OriginCountries originCountriesXpo = null;

            if (originCountryDto.Code != null)
            {
                originCountriesXpo = await unitOfWork.Query<ZalleVel.MELRATRA.OriginCountries>().FirstOrDefaultAsync(x => x.Code == originCountryDto.Code);
            }

            if (originCountriesXpo == null)
            {
                originCountriesXpo = new ZalleVel.MELRATRA.OriginCountries(unitOfWork);
            }

            originCountriesXpo.Code = originCountryDto.Code;
            originCountriesXpo.Name = originCountryDto.Name;

            // Commits the whole unit of work, so any other changes pending on the same unit of
            // work are saved along with this one.
            await unitOfWork.CommitChangesAsync();

            // The input DTO is returned as given; nothing is read back from the saved row.
            return originCountryDto;
        }
    }
}
