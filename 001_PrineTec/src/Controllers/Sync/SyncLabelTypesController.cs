/*
 * Serves the whole LabelTypes table as SyncLabelTypeDto records through the inherited GET at
 * api/SyncLabelTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncLabelTypesController : SyncBaseController<LabelTypes, SyncLabelTypeDto>
    {
        public SyncLabelTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
