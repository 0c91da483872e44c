/*
 * Serves the whole CustomsCodes table as SyncCustomsCodeDto records through the inherited GET at
 * api/SyncCustomsCodes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCustomsCodesController : SyncBaseController<CustomsCodes, SyncCustomsCodeDto>
    {
        public SyncCustomsCodesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
