/*
 * Serves the whole Features table as SyncFeatureDto records through the inherited GET at
 * api/SyncFeatures.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncFeaturesController : SyncBaseController<Features, SyncFeatureDto>
    {
        public SyncFeaturesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
