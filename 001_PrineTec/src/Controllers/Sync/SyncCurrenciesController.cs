/*
 * Serves the whole Currencies table as SyncCurrencyDto records through the inherited GET at
 * api/SyncCurrencies.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCurrenciesController : SyncBaseController<Currencies, SyncCurrencyDto>
    {
        public SyncCurrenciesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
