/*
 * Serves the whole Countries table as SyncCountryDto records through the inherited GET at
 * api/SyncCountries.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCountriesController : SyncBaseController<Countries, SyncCountryDto>
    {
        public SyncCountriesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
