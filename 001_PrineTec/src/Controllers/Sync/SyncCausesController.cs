/*
 * Serves the whole Causes table as SyncCauseDto records through the inherited GET at
 * api/SyncCauses.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCausesController : SyncBaseController<Causes, SyncCauseDto>
    {
        public SyncCausesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
