/*
 * Serves the whole OrderTypes table as SyncOrderTypeDto records through the inherited GET at
 * api/SyncOrderTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncOrderTypesController : SyncBaseController<OrderTypes, SyncOrderTypeDto>
    {
        public SyncOrderTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
