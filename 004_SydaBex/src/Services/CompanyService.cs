/*
 * Reads and writes company records through the shared unit of work, converting between Companies
 * objects and CompanyDto. Writes validate Name and Code, then look for the target by CompanyId,
 * then ExternalId, then Code. They fill in the country from a two- or three-letter code, falling
 * back to a fixed row, set the company type and commit. A separate call replaces a company's Code
 * that holds a VAT number with its zero-padded id. The country and type lookups filter collections
 * created once with the service.
 */
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.Xpo.DB.Helpers;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.Extensions;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class CompanyService : BaseService, ICruService<CompanyDto, int, DateListFilter>
    {
        private XPCollection<Countries> countries;
        private XPCollection<CompanyTypes> companyTypes;
        public CompanyService(UnitOfWork unitOfWork) : base(unitOfWork) {
            countries = new XPCollection<Countries>(unitOfWork);
            companyTypes = new XPCollection<CompanyTypes>(unitOfWork);
        }

        public async Task<CompanyDto> GetAsync(int id)
        {
            var companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.CompanyId == id);

            if (companyXpo == null)
            {
                throw new Exception("The Company with the specified CompanyId does not exist");
            }
            return MapXpoToDto(companyXpo);
        }

        public async Task<List<CompanyDto>> GetListAsync(DateListFilter filter)
        {
            var companyDto = (await unitOfWork.Query<Companies>().ToListAsync()).Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();

            return companyDto;
        }

    
        /// <summary>
        /// Reads CountryId.CodeISO2 directly, so every company passed in must have a country.
        /// IsolationLevel is written by CreateUpdateAsync but is not copied back here.
        /// </summary>
        public CompanyDto MapXpoToDto(Companies companyXpo){
            var companyDto = new CompanyDto(){
                CompanyId = companyXpo.CompanyId,
                ExternalId = companyXpo.ExternalCode,
                Name = companyXpo.Name,
                Code = companyXpo.Code,
                Address = companyXpo.Address,
                City = companyXpo.City,
                RegionCode = companyXpo.RegionCode,
                PostalCode = companyXpo.PostalCode,
                CountryCode = companyXpo.CountryId.CodeISO2,
                VatNumber = companyXpo.VatCode,
                FiscalCode = companyXpo.FiscalCode,
                IsInConsignment = companyXpo.IsInConsignment,
            };
            return companyDto;
        }
        public async Task<CompanyDto> CreateUpdateAsync(CompanyDto companyDto){

            if (companyDto == null){
                throw new ArgumentException("CompanyDTO cannot be null");
            }
            if (String.IsNullOrWhiteSpace(companyDto.Name))
            {
                throw new ArgumentException("Name cannot be null or empty.");
            }
            if (String.IsNullOrWhiteSpace(companyDto.Code))
            {
                throw new ArgumentException("Code cannot be null or empty.");
            }
            Companies? companyXpo = null;
            
            // A given CompanyId must exist; otherwise the call throws rather than creating a row.
            // When only ExternalId is set and nothing matches it, the Code lookup is skipped and a
            // new company is created. Because Code was checked above, the last branch runs
            // whenever both CompanyId and ExternalId are null.
            if (companyDto.CompanyId != null)
            {
                companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.CompanyId == companyDto.CompanyId);
                if(companyXpo == null){
                     throw new Exception("The Company with the specified CompanyId does not exist");
                }
            }else if(companyDto.ExternalId != null)
            {
                companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.ExternalCode == companyDto.ExternalId);
            }else if(companyDto.Code != null){
                companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.Code == companyDto.Code); 
            }

            if (companyXpo == null){
                companyXpo = new Companies(unitOfWork);
            }

            companyXpo.ExternalCode = companyDto.ExternalId;
            companyXpo.Name = companyDto.Name;
            companyXpo.Code = companyDto.Code;
            companyXpo.Address = companyDto.Address;
            companyXpo.City = companyDto.City;
            companyXpo.RegionCode = companyDto.RegionCode;
            companyXpo.PostalCode = companyDto.PostalCode;
            // Compares CountryCode with both the two- and the three-letter code. When nothing
            // matches, the country whose CountryId is 1 is used instead.
            companyXpo.CountryId = countries.FirstOrDefault(x => x.CodeISO2 == companyDto.CountryCode || x.CodeISO3 == companyDto.CountryCode);
                if(companyXpo.CountryId == null){
                    companyXpo.CountryId = countries.FirstOrDefault(x => x.CountryId == 1);
                }
            // The type is set to the one coded "CMP" on every save, whatever the dto holds; if no
            // such type exists, it becomes null.
            companyXpo.Type = companyTypes.FirstOrDefault(x => x.Code == "CMP");
            companyXpo.VatCode = companyDto.VatNumber;
            companyXpo.FiscalCode = companyDto.FiscalCode;
            companyXpo.IsInConsignment = companyDto.IsInConsignment;
            companyXpo.IsolationLevel = companyDto.IsolationLevel;
            await unitOfWork.CommitChangesAsync();
            return companyDto;

        }

        /// <summary>
        /// Finds the first company whose Code equals vatNumber and replaces that Code with its
        /// CompanyId padded to at least four digits: CompanyId 42 becomes "0042", while 12345 stays
        /// "12345". Returns false without changes when no company matches.
        /// </summary>
        public async Task<bool> UpdateCompanyCodeFromVatAsync(string vatNumber){
                
                if (string.IsNullOrWhiteSpace(vatNumber))
                {
                    throw new ArgumentException("VatNumber cannot be null or empty.");
                }

                var companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.Code == vatNumber);

                if (companyXpo == null)
                {
                    return false;
                }

                companyXpo.Code = companyXpo.CompanyId.ToString("D4");
                await unitOfWork.CommitChangesAsync();

                return true;
            }
    }
}
