/*
 * Keeps VAT codes (Vats) and their rates (CountryVats) in step. The constructor loads the country
 * with ISO2 code "IT" once, and it becomes the country of every newly created CountryVats. Reads
 * pair each Vats with a CountryVats and take Rate from that entry. Writes find or create the Vats
 * row, then find or create a CountryVats by Code, link the two, commit, and return the mapped
 * pair. CreateOrUpdateListAsync runs the writes one at a time.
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
using DevExpress.Data.Filtering;

namespace SydaBex.Services
{
    public class VatService : BaseService, ICruService<VatDto, string, DateListFilter>
    {
        /// <summary>
        /// This is null if no country has CodeISO2 'IT', and new CountryVats then get no country.
        /// </summary>
        protected Countries _defaultCountry;

        public VatService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            ReadDefaults();
        }

        protected void ReadDefaults()
        {
            // This synchronous lookup runs in the constructor, so each new instance queries once.
            _defaultCountry = unitOfWork.FindObject<Countries>(CriteriaOperator.Parse("CodeISO2='IT'"));
        }


        public async Task<VatDto> GetAsync(string id)
        {
            var vatXpo = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.Code == id);

            // The rate row is found by Code here, while GetListAsync finds it through the VatId
            // link.
            var countryVat = await unitOfWork.Query<CountryVats>().FirstOrDefaultAsync(x => x.Code == id);

            if (vatXpo == null)
            {
                throw new Exception("No Season found with this Code");
            }
            return MapXpoToDto(vatXpo, countryVat);
        }
        public async Task<List<VatDto>> GetListAsync(DateListFilter filter)
        {
            var listVats = await unitOfWork.Query<Vats>().ToListAsync();

            var vatsDto = new List<VatDto>();

            foreach (var vatXpo in listVats)
            {
                // This issues one extra query per VAT; if several CountryVats link to the same
                // VAT, only the first one found is used.
                var countryVat = await unitOfWork.Query<CountryVats>().FirstOrDefaultAsync(x => x.VatId == vatXpo);

                var vatDto = MapXpoToDto(vatXpo, countryVat);

                vatsDto.Add(vatDto);
            }

            return vatsDto;
        }
        /// <summary>
        /// A null or empty ExternalCode becomes "". The float Rate is cast to decimal, and a
        /// missing CountryVats gives 0.
        /// </summary>
        private VatDto MapXpoToDto(Vats vat, CountryVats countryVat)
        {
            return new VatDto()
            {
                Code = vat.Code,
                Name = vat.Name,
                ExternalId = string.IsNullOrEmpty(vat.ExternalCode) ? "" : vat.ExternalCode,
                Rate = (decimal)(countryVat?.Rate ?? 0)
            };
        }

        public async Task<VatDto> CreateUpdateAsync(VatDto VatDto)
        {
            if (VatDto == null)
            {
                throw new ArgumentException("VatDto cannot be null");
            }
            // Code and Name are required, while VatId and ExternalId are optional.
            if (VatDto.Code == null)
            {
                throw new ArgumentException("Code cannot be null");
            }
            if (VatDto.Name == null)
            {
                throw new ArgumentException("Name cannot be null");
            }

            Vats vat = null;

            // The lookup order is VatId, which must exist or an exception is raised, then
            // ExternalId, then Code. For example, a dto with no VatId and ExternalId "X" is looked
            // up only by "X". If nothing has that external code, a new Vats is created even when
            // its Code already exists.
            if (VatDto.VatId != null)
            {
                vat = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.VatId == VatDto.VatId);
                if (vat == null)
                {
                    throw new Exception("The Company with the specified CompanyId does not exist");
                }
            }
            else if (VatDto.ExternalId != null)
            {
                vat = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.ExternalCode == VatDto.ExternalId);
            }
            else if (VatDto.Code != null)
            {
                vat = await unitOfWork.Query<Vats>().FirstOrDefaultAsync(x => x.Code == VatDto.Code);
            }

            if (vat == null)
            {
                vat = new Vats(unitOfWork);
            }

            vat.Code = VatDto.Code;
            vat.Name = VatDto.Name;
            // A null ExternalId clears any stored external code.
            vat.ExternalCode = VatDto.ExternalId?.ToString();

            // The rate row is matched by VAT code, not by country. A new one starts with
            // FiscalPrinterDepartment 0 and the default country.
            var countryVat = await unitOfWork.Query<CountryVats>().FirstOrDefaultAsync(x => x.Code == VatDto.Code);
            if (countryVat == null)
            {
                countryVat = new CountryVats(unitOfWork)
                {
                    FiscalPrinterDepartment = 0,
                    CountryId = _defaultCountry
                };
            }
            countryVat.VatId = vat;
            countryVat.Code = VatDto.Code;
            countryVat.Name = VatDto.Name;
            // The decimal rate is stored as a single-precision float.
            countryVat.Rate = Convert.ToSingle(VatDto.Rate);
            await unitOfWork.CommitChangesAsync();

            return MapXpoToDto(vat,countryVat);
        }

        /// <summary>
        /// Each item commits on its own, so an exception stops the loop with the earlier items
        /// already saved.
        /// </summary>
        public async Task CreateOrUpdateListAsync(List<VatDto> apiVats)
        {
            foreach (var apiVat in apiVats)
            {
                await CreateUpdateAsync(apiVat);
            }
        }
    }
}
