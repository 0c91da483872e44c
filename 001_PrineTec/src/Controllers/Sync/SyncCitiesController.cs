/*
 * Serves the whole Cities table as SyncCityDto records through the inherited GET at
 * api/SyncCities.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCitiesController : SyncBaseController<Cities, SyncCityDto>
    {
        public SyncCitiesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
