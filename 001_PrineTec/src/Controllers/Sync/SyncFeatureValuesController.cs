/*
 * Serves the whole FeatureValues table as SyncFeatureValueDto records through the inherited GET at
 * api/SyncFeatureValues.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncFeatureValuesController : SyncBaseController<FeatureValues, SyncFeatureValueDto>
    {
        public SyncFeatureValuesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
