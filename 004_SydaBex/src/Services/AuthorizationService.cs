/*
 * Reads and imports authorization records through an XPO unit of work, implementing the CRU
 * contract with string keys and a date list filter. The constructor opens store and user
 * collections on the shared unit of work, and CreateUpdateAsync searches them in memory to turn
 * incoming codes into entities. GetAsync and GetListAsync query Authorizations and map results
 * through MapXpoToDto. CreateUpdateAsync validates every referenced code first, then either
 * updates the record with the same Code or creates a new one, and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class AuthorizationService : BaseService, ICruService<AuthorizationsDto, string, DateListFilter>
    {
        /// <summary>
        /// These collections are bound to the same unit of work as the queries, so the entities
        /// found in them can be assigned directly to the authorization being saved.
        /// </summary>
        private XPCollection<Stores> storesXpo;
        private XPCollection<SecuritySystemUser> securitySystemUserXpo;

        public AuthorizationService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
            storesXpo = new XPCollection<Stores>(unitOfWork);
            securitySystemUserXpo = new XPCollection<SecuritySystemUser>(unitOfWork);
        }

        /// <summary>
        /// The id is compared against the text form of AuthorizationId, so it must match that
        /// string representation exactly. No match throws.
        /// </summary>
        public async Task<AuthorizationsDto> GetAsync(string id)
        {
            var authorizationXpo =
                await unitOfWork.Query<Authorizations>().FirstOrDefaultAsync(x => x.AuthorizationId.ToString() == id);

            if (authorizationXpo == null)
            {
                throw new Exception("No Authorization found with this Id: " + id);
            }

            return MapXpoToDto(authorizationXpo);
        }

        public async Task<List<AuthorizationsDto>> GetListAsync(DateListFilter filter)
        {
            // Keeps only records whose UseTime converts to an empty string. Matches are fetched as
            // a list and then mapped in memory.
            return (await unitOfWork.Query<Authorizations>()
                    .Where(x => string.IsNullOrEmpty(x.UseTime.ToString())).ToListAsync())
                .Select(x => { return MapXpoToDto(x); }).ToList();
        }

        /// <summary>
        /// StoreId and UserId are dereferenced directly and must be set. UseUserId and UseStoreId
        /// are optional, and the null-conditional operator turns a missing one into a null code.
        /// </summary>
        private AuthorizationsDto MapXpoToDto(Authorizations authorizationXpo)
        {
            var authorizationsDto = new AuthorizationsDto()
            {
                StoreCode = authorizationXpo.StoreId.Code,
                UserCode = authorizationXpo.UserId.UserCode,
                Code = authorizationXpo.Code,
                Name = authorizationXpo.Name,
                CreateTime = authorizationXpo.CreateTime,
                ExpireTime = authorizationXpo.ExpireTime,
                UseNotes = authorizationXpo.UseNotes,
                UseTime = authorizationXpo.UseTime,
                UseUserCode = authorizationXpo.UseUserId?.UserCode,
                UseStoreCode = authorizationXpo.UseStoreId?.Code,
                UseCashRegisterId = authorizationXpo.UseCashRegisterId
            };
            return authorizationsDto;
        }

        /// <summary>
        /// Any unknown store or user code aborts the import before anything is modified or
        /// committed.
        /// </summary>
        public async Task<AuthorizationsDto> CreateUpdateAsync(AuthorizationsDto authorizationDto)
        {
            Stores iposUseStore = null;
            SecuritySystemUser iposUseUser = null;
            if (authorizationDto == null)
            {
                throw new ArgumentException("AuthorizationDto cannot be null");
            }

            //Check Stores & Users

            Stores iposStore = storesXpo.FirstOrDefault(x => x.Code == authorizationDto.StoreCode);
            if (iposStore == null)
            {
                throw new Exception("IMPORT Authorization: StoreCode: " + authorizationDto.StoreCode +
                                    " non present in IPOS");
            }

            SecuritySystemUser iposUser =
                securitySystemUserXpo.FirstOrDefault(x => x.UserCode == authorizationDto.UserCode);
            if (iposUser == null)
            {
                throw new Exception(
                    $"IMPORT Authorization: UserCode: {authorizationDto.UserCode} non present in IPOS");
            }

            // When a use user code is given, the use store code must also resolve to a store,
            // otherwise the import throws.
            if (authorizationDto.UseUserCode != null)
            {
                iposUseStore = storesXpo.FirstOrDefault(x => x.Code == authorizationDto.UseStoreCode);
                if (iposUseStore == null)
                {
                    throw new Exception("IMPORT Authorization: StoreCode: " + authorizationDto.UseStoreCode +
                                        " non present in IPOS");
                }
            }

            if (authorizationDto.UseUserCode != null)
            {
                iposUseUser =
                    securitySystemUserXpo.FirstOrDefault(x => x.UserCode == authorizationDto.UseUserCode);
                if (iposUseUser == null)
                {
                    throw new Exception(
                        $"IMPORT Authorization: UserCode:  {authorizationDto.UseUserCode} non present in IPOS");
                }
            }


            // The existing record is matched by Code. If none is found, a new Authorizations
            // object is created inside the unit of work and is saved by the commit below.
            var authorizationXpo =
                await unitOfWork.Query<Authorizations>().FirstOrDefaultAsync(x => x.Code == authorizationDto.Code);
            if (authorizationXpo == null)
            {
                authorizationXpo = new Authorizations(unitOfWork);
            }

            authorizationXpo.StoreId = iposStore;
            authorizationXpo.UserId = iposUser;
            authorizationXpo.Code = authorizationDto.Code;
            authorizationXpo.Name = authorizationDto.Name;
            authorizationXpo.CreateTime = authorizationDto.CreateTime;
            // A missing expiry time is replaced by a fixed far-future fallback.
            authorizationXpo.ExpireTime = authorizationDto.ExpireTime ?? new DateTime(2079, 1, 1);
            authorizationXpo.UseNotes = authorizationDto.UseNotes;
            authorizationXpo.UseTime = authorizationDto.UseTime;
            // Both use references are assigned even when they are null, which clears any previous
            // use store or user on an existing record.
            authorizationXpo.UseUserId = iposUseUser;
            authorizationXpo.UseStoreId = iposUseStore;
            // A missing cash register id defaults to 1.
            authorizationXpo.UseCashRegisterId = authorizationDto.UseCashRegisterId ?? 1;

            // The input DTO is returned as received, so the fallback expiry and cash register
            // values applied above are not reflected in it.
            await unitOfWork.CommitChangesAsync();
            return authorizationDto;
        }
    }
}
