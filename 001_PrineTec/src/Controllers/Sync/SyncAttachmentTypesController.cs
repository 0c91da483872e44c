/*
 * Serves the whole AttachmentTypes table as SyncAttachmentTypeDto records through the inherited
 * GET at api/SyncAttachmentTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncAttachmentTypesController : SyncBaseController<AttachmentTypes, SyncAttachmentTypeDto>
    {
        public SyncAttachmentTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
