/*
 * Serves every FidelityRedemptionRules row, projected to SyncFidelityRedemptionRulesDto, through
 * the inherited unfiltered GET at api/SyncFidelityRedemptionRules, whole table.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncFidelityRedemptionRulesController : SyncBaseController<FidelityRedemptionRules, SyncFidelityRedemptionRulesDto>
    {
        public SyncFidelityRedemptionRulesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
