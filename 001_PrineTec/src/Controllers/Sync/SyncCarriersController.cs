/*
 * Serves the whole Carriers table as SyncCarrierDto records through the inherited GET at
 * api/SyncCarriers.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCarriersController : SyncBaseController<Carriers, SyncCarrierDto>
    {
        public SyncCarriersController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
