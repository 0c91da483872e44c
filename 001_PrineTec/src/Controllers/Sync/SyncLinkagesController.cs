/*
 * Serves the whole Linkages table as SyncLinkageDto records through the inherited GET at
 * api/SyncLinkages.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncLinkagesController : SyncBaseController<Linkages, SyncLinkageDto>
    {
        public SyncLinkagesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
