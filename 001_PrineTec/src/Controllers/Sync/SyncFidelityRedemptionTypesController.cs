/*
 * Serves every FidelityRedemptionTypes row, projected to SyncFidelityRedemptionTypeDto, through
 * the inherited unfiltered GET at api/SyncFidelityRedemptionTypes, whole table.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncFidelityRedemptionTypesController : SyncBaseController<FidelityRedemptionTypes, SyncFidelityRedemptionTypeDto>
    {
        public SyncFidelityRedemptionTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
