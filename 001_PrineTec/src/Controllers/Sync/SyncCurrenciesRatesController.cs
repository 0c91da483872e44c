/*
 * Serves the whole CurrenciesRates table as SyncCurrenciesRateDto records through the inherited
 * GET at api/SyncCurrenciesRates.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCurrenciesRatesController : SyncBaseController<CurrenciesRates, SyncCurrenciesRateDto>
    {
        public SyncCurrenciesRatesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
