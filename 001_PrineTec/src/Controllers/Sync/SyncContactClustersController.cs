/*
 * Serves the whole ContactClusters table as SyncContactClusterDto records through the inherited
 * GET at api/SyncContactClusters.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncContactClustersController : SyncBaseController<ContactClusters, SyncContactClusterDto>
    {
        public SyncContactClustersController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
