/*
 * Serves the whole Banks table as SyncBankDto records through the inherited GET at api/SyncBanks.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncBanksController : SyncBaseController<Banks, SyncBankDto>
    {
        public SyncBanksController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
