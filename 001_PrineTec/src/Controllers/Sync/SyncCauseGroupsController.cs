/*
 * Serves the whole CauseGroups table as SyncCauseGroupDto records through the inherited GET at
 * api/SyncCauseGroups.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCauseGroupsController : SyncBaseController<CauseGroups, SyncCauseGroupDto>
    {
        public SyncCauseGroupsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
