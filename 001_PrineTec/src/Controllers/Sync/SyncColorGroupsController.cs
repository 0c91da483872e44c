/*
 * Serves the whole ColorGroups table as SyncColorGroupDto records through the inherited GET at
 * api/SyncColorGroups.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncColorGroupsController : SyncBaseController<ColorGroups, SyncColorGroupDto>
    {
        public SyncColorGroupsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
