/*
 * Serves the whole CountryVats table as SyncCountryVatDto records through the inherited GET at
 * api/SyncCountryVats.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCountryVatsController : SyncBaseController<CountryVats, SyncCountryVatDto>
    {
        public SyncCountryVatsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
