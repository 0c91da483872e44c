/*
 * Serves the whole CustomResources table as SyncCustomResourceDto records through the inherited
 * GET at api/SyncCustomResources.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCustomResourcesController : SyncBaseController<CustomResources, SyncCustomResourceDto>
    {
        public SyncCustomResourcesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
