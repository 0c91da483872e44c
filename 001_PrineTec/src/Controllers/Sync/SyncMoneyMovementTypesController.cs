/*
 * Serves every MoneyMovementTypes row, projected to SyncMoneyMovementTypeDto, through the
 * inherited unfiltered GET at api/SyncMoneyMovementTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncMoneyMovementTypesController : SyncBaseController<MoneyMovementTypes, SyncMoneyMovementTypeDto>
    {
        public SyncMoneyMovementTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
