/*
 * Serves every CurrencyDivisions row, projected to SyncCurrencyDivisionDto, through the inherited
 * unfiltered GET at api/SyncCurrencyDivisions.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCurrencyDivisionsController : SyncBaseController<CurrencyDivisions, SyncCurrencyDivisionDto>
    {
        public SyncCurrencyDivisionsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
