/*
 * Serves every ClinicalParameters row, projected to SyncClinicalParametersDto, through the
 * inherited unfiltered GET at api/SyncClinicalParameters.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncClinicalParametersController : SyncBaseController<ClinicalParameters, SyncClinicalParametersDto>
    {
        public SyncClinicalParametersController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
