/*
 * Reads and writes store records through the XPO unit of work inherited from BaseService, turning
 * persisted Stores objects into StoreDto values and back. The lookups return single stores by id
 * or code, or every store at once. CreateOrUpdateAsync first resolves the related company, country
 * and brand, then finds or creates the store, copies the DTO fields onto it and commits only when
 * autocommit is true. CreateOrUpdateListAsync relies on that flag: it stages every item in the
 * shared unit of work and commits them together once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using NLog;


namespace SydaBex.Services
{
    public class StoreService : BaseService,
     ICrudService<StoreDto, int, DateListFilter>,
     ICrudService<StoreDto, int, DateListFilter, StoreDto>,
     IReadOnlyService<StoreDto, int, DateListFilter>,
     ICreateUpdateService<StoreDto, StoreDto>,
     IDeleteAppService<int>
    {
        Countries defaultCountry;
        public StoreService(UnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            defaultCountry = unitOfWork.FindObject<Countries>(CriteriaOperator.Parse("CodeISO2='IT'"));
        }

        /// <summary>
        /// A missing id throws here, while the code overload below returns null for a missing code,
        /// so callers must handle the two differently.
        /// </summary>
        public async Task<StoreDto> GetAsync(int storeId)
        {
            var storeXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.StoreId == storeId);
            if (storeXpo == null)
            {
                throw new Exception("The Store with the specified StoreId does not exist");
            }

            return MapXpoToDTO(storeXpo);
        }

        public async Task<StoreDto> GetAsync(string storeCode)
        {
            var storeXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.Code == storeCode);
            if (storeXpo == null)
            {
                return null;
            }

            return MapXpoToDTO(storeXpo);
        }
        public async Task<List<StoreDto>> GetListAsync(DateListFilter filter)
        {
            GetTimeFromTableUpdate("Stores");
            // Every Stores row is loaded and mapped; the filter argument is not applied in this
            // method.
            var xpoData = await unitOfWork.Query<Stores>().ToListAsync();

            return xpoData.Select(x => MapXpoToDTO(x)).ToList();
        }

        /// <summary>
        /// Company fields are read without a null check, so every mapped store needs a company; a
        /// missing country or brand maps to an empty string instead.
        /// </summary>
        private StoreDto MapXpoToDTO(Stores storeXPO)
        {
            var storeDto = new StoreDto()
            {
                Code = storeXPO.Code,
                ExternalId = storeXPO.ExternalCode,
                Name = storeXPO.Name,
                Description = storeXPO.Description,
                CompanyCode = storeXPO.CompanyId.Code,
                CompanyName = storeXPO.CompanyId.Name,
                CompanyExternalId = storeXPO.CompanyId.ExternalCode,                
                FiscalCode = storeXPO.FiscalCode,
                VatCode = storeXPO.VatCode,
                Email = storeXPO.Email,
                PhoneNumber = storeXPO.Tel,
                CountryCode = storeXPO.CountryId == null ? "" : storeXPO.CountryId.CodeISO2,
                RegionCode = storeXPO.RegionCode,
                City = storeXPO.City,
                Address = storeXPO.Address,
                StreetNumber = storeXPO.StreetNumber,
                ApartmentNumber = storeXPO.ApartmentNumber,
                PostalCode = storeXPO.PostalCode,
                OpenDate = storeXPO.OpenDate,
                CloseDate = storeXPO.CloseDate,
                BusinessHours = storeXPO.BusinessHours,
                IsWarehouse = storeXPO.IsWarehouse,
                Notes = storeXPO.Notes,
                BrandCode = storeXPO.StoreBrandId == null ? "" : storeXPO.StoreBrandId.Code,
                LocationLat = storeXPO.LocationLat,
                LocationLong = storeXPO.LocationLong,
                MacroRegionCode = storeXPO.MacroRegionCode
            };

            return storeDto;
        }
        
        
        public async Task<StoreDto> CreateOrUpdateAsync(StoreDto storeDto, bool autocommit = true)
        {
            Countries? countryXpo = null;
            Companies? companyXpo;
            StoreBrands? brandXpo = null;

            if (storeDto == null)
            {
                throw new ArgumentException("StoreDTO cannot be null");
            }

            // The company is resolved by the first key present, in the order CompanyId,
            // CompanyExternalId, CompanyCode. A miss on that key throws without trying the next
            // one: with CompanyId null and an unknown CompanyExternalId, the call fails even if
            // CompanyCode would match.
            if (storeDto.CompanyId != null)
            {
                companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.CompanyId == storeDto.CompanyId);
                if (companyXpo == null)
                {
                    throw new Exception($"The Company with the CompanyId {storeDto.CompanyId} does not exist");
                }
            }
            else if (!string.IsNullOrEmpty(storeDto.CompanyExternalId))
            {
                companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.ExternalCode == storeDto.CompanyExternalId);
                if (companyXpo == null)
                {
                    throw new Exception($"The Company with the CompanyExternalId " + storeDto.CompanyExternalId + " does not exist");
                }
            }
            else if (!string.IsNullOrEmpty(storeDto.CompanyCode))
            {
                companyXpo = await unitOfWork.Query<Companies>().FirstOrDefaultAsync(x => x.Code == storeDto.CompanyCode);
                if (companyXpo == null)
                {
                    throw new Exception($"The Company with the CompanyCode " + storeDto.CompanyCode + " does not exist");
                }
            }
            else
            {
                throw new Exception("The CompanyId or CompanyExteralId or CompanyCode is mandatory for each store");
            }

            if (storeDto.CountryCode != null)
            {
                if (storeDto.CountryCode.Length == 2)
                {
                    countryXpo = await unitOfWork.Query<Countries>().FirstOrDefaultAsync(x => x.CodeISO2 == storeDto.CountryCode);
                }
                else if (storeDto.CountryCode.Length == 3)
                {
                    countryXpo = await unitOfWork.Query<Countries>().FirstOrDefaultAsync(x => x.CodeISO3 == storeDto.CountryCode);
                }
                else
                {
                    throw new Exception("Invalid country code length");
                }

                // An unknown code does not fail; the store falls back to the country whose
                // CountryId is 1.
                if (countryXpo == null)
                {
                    countryXpo = await unitOfWork.Query<Countries>().FirstOrDefaultAsync(x => x.CountryId == 1);
                }
            }

            if (storeDto.BrandCode != null)
            {
                brandXpo = await unitOfWork.Query<StoreBrands>().FirstOrDefaultAsync(x => x.Code == storeDto.BrandCode);
                if (brandXpo == null)
                {
                    throw new Exception("The Store with the specified Brand code does not exist : " + storeDto.BrandCode);
                }
            }

            Stores? storeXpo = null;

            // A supplied StoreId must exist. A miss on ExternalId or Code instead creates a new
            // store, and the Code lookup runs only when ExternalId is empty, so an unmatched
            // ExternalId creates a new store even if one with that Code already exists.
            if (storeDto.StoreId != null)
            {
                storeXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.StoreId == storeDto.StoreId);
                if (storeXpo == null)
                {
                    throw new Exception("The Store with the specified StoreId does not exist");
                }
            }
            else if (!string.IsNullOrEmpty(storeDto.ExternalId))
            {
                storeXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.ExternalCode == storeDto.ExternalId);
            }
            else if (!string.IsNullOrEmpty(storeDto.Code))
            {
                storeXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.Code == storeDto.Code);
            }

            if (storeXpo == null)
            {
                storeXpo = new Stores(unitOfWork);
            }

            // Code and Name are overwritten even when null. FiscalCode, VatCode, StreetNumber,
            // ApartmentNumber, BusinessHours and Notes, which MapXpoToDTO reads, are not assigned
            // here, so they keep their stored values on update.
            storeXpo.Code = storeDto.Code;
            storeXpo.Name = storeDto.Name;

            storeXpo.CompanyId = companyXpo;
            storeXpo.CountryId = countryXpo;

            storeXpo.Description = storeDto.Description;
            storeXpo.Address = storeDto.Address;
            storeXpo.PostalCode = storeDto.PostalCode;
            storeXpo.City = storeDto.City;
            storeXpo.RegionCode = storeDto.RegionCode;
            storeXpo.MacroRegionCode = storeDto.MacroRegionCode;
            storeXpo.Tel = storeDto.PhoneNumber;
            storeXpo.Email = storeDto.Email;

            storeXpo.ExternalCode = storeDto.ExternalId;
            // A missing OpenDate becomes the current local time on every save, so an update
            // without one also replaces the stored date.
            storeXpo.OpenDate = storeDto.OpenDate ?? DateTime.Now;
            storeXpo.CloseDate = storeDto.CloseDate;

            storeXpo.IsWarehouse = storeDto.IsWarehouse;
            // These two values are forced on every save, so updates reset them as well.
            storeXpo.IsLaboratory = false;
            storeXpo.CashRegisterCount = 1;
            storeXpo.LocationLat = storeDto.LocationLat;
            storeXpo.LocationLong = storeDto.LocationLong;
            if (brandXpo != null)
            {
                storeXpo.StoreBrandId = brandXpo;
            }

            // With autocommit false the changes stay pending in unitOfWork until another call
            // commits them.
            if (autocommit)
            {
                try
                {
                    await unitOfWork.CommitChangesAsync();
                }
                catch (Exception ex)
                {
                    throw new Exception("", ex);
                }
            }

            // The input DTO is returned as given, so a newly created store's id is not on it.
            return storeDto;
        }

        public async Task DeleteAsync(int storeId)
        {
            var storeXpo = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(x => x.StoreId == storeId);
            if (storeXpo == null)
            {

                this.utilityService.RaiseEntityNotExists("Store.Code", storeId.ToString());
            }

            // The delete is committed at once, together with any other pending changes in the same
            // unit of work.
            await unitOfWork.DeleteAsync(storeXpo);
            await unitOfWork.CommitChangesAsync();
        }
        //MASSIVE CREATION AND UPDATE OPERATIONS 
        public async Task CreateOrUpdateListAsync(List<StoreDto> storesDto)
        {            
            // Each item is staged without a commit. If one item throws, the loop stops, and the
            // items staged before it stay uncommitted in the unit of work.
            foreach (var storeDto in storesDto)
            {
                await CreateOrUpdateAsync(storeDto, false);
            }
            await unitOfWork.CommitChangesAsync();
        }

        /// <summary>
        /// Interface entry point; it always commits.
        /// </summary>
        public async Task<StoreDto> CreateUpdateAsync(StoreDto storeDto)
        {
            return await CreateOrUpdateAsync(storeDto);
        }
        public async Task UpdateStoreBrandFromVatAsync(string storeCode, string storeBrandCode)
        {
            // Whitespace-only codes are rejected as well as null or empty ones.
            if (string.IsNullOrWhiteSpace(storeCode))
                throw new ArgumentException("storeCode cannot be null or empty.");
            if (string.IsNullOrWhiteSpace(storeBrandCode))
                throw new ArgumentException("storeBrandCode cannot be null or empty.");

            var store = await unitOfWork.Query<Stores>().FirstOrDefaultAsync(s => s.Code == storeCode);

            if (store == null)
                throw new Exception($"Store with code '{storeCode}' was not found.");

            var brand = await unitOfWork.Query<StoreBrands>().FirstOrDefaultAsync(b => b.Code == storeBrandCode);

            if (brand == null)
                throw new Exception($"StoreBrand with code '{storeBrandCode}' was not found.");
            
            // Only the brand reference changes before the commit; the store's other fields are
            // left as they are.
            store.StoreBrandId = brand;

            await unitOfWork.CommitChangesAsync();
        }
    }
}
