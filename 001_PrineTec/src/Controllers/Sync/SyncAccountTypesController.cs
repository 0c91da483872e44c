/*
 * Serves the whole AccountTypes table as SyncAccountTypeDto records through the inherited GET at
 * api/SyncAccountTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncAccountTypesController : SyncBaseController<AccountTypes, SyncAccountTypeDto>
    {
        public SyncAccountTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
