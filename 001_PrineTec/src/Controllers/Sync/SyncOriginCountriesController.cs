/*
 * Serves the whole OriginCountries table as SyncOriginCountryDto records through the inherited GET
 * at api/SyncOriginCountries.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncOriginCountriesController : SyncBaseController<OriginCountries, SyncOriginCountryDto>
    {
        public SyncOriginCountriesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
