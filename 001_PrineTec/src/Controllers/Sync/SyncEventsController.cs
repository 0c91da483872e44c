/*
 * Serves the whole Events table as SyncEventDto records through the inherited GET at
 * api/SyncEvents.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncEventsController : SyncBaseController<Events, SyncEventDto>
    {
        public SyncEventsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
