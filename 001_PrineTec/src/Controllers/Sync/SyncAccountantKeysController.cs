/*
 * Serves the whole AccountantKeys table as SyncAccountantKeyDto records through the inherited GET
 * at api/SyncAccountantKeys.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncAccountantKeysController : SyncBaseController<AccountantKeys, SyncAccountantKeyDto>
    {
        public SyncAccountantKeysController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
