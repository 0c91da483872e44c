/*
 * Serves the whole DiscountCauses table as SyncDiscountCauseDto records through the inherited GET
 * at api/SyncDiscountCauses.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncDiscountCausesController : SyncBaseController<DiscountCauses, SyncDiscountCauseDto>
    {
        public SyncDiscountCausesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
