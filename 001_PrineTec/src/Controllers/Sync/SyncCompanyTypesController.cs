/*
 * Specializes the generic base controller for CompanyTypes and SyncCompanyTypeDto and adds no
 * members, so all its behavior comes from the base.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCompanyTypesController : SyncBaseController<CompanyTypes, SyncCompanyTypeDto>
    {
        /// <summary>
        /// Passes the XPO unit of work and the AutoMapper mapper to the base unchanged.
        /// </summary>
        public SyncCompanyTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
