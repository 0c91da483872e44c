/*
 * Serves the whole DefaultCauses table as SyncDefaultCauseDto records through the inherited GET at
 * api/SyncDefaultCauses.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncDefaultCausesController : SyncBaseController<DefaultCauses, SyncDefaultCauseDto>
    {
        public SyncDefaultCausesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
