/*
 * Serves the whole Companies table as SyncCompanyDto records through the inherited GET at
 * api/SyncCompanies.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCompaniesController : SyncBaseController<Companies, SyncCompanyDto>
    {
        public SyncCompaniesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
