/*
 * Serves the whole CountryVatRules table as SyncCountryVatRuleDto records through the inherited
 * GET at api/SyncCountryVatRules.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCountryVatRulesController : SyncBaseController<CountryVatRules, SyncCountryVatRuleDto>
    {
        public SyncCountryVatRulesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
