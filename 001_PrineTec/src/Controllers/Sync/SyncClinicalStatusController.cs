/*
 * Serves only the ClinicalStatus rows whose ModifyTime is after the given lastUpdateTime, as
 * SyncClinicalStatusDto, at api/SyncClinicalStatus.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncClinicalStatusController : SyncBaseBigController<ClinicalStatus, SyncClinicalStatusDto>
    {
        public SyncClinicalStatusController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
