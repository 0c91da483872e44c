/*
 * Serves the whole Materials table as SyncMaterialDto records through the inherited GET at
 * api/SyncMaterials.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncMaterialsController : SyncBaseController<Materials, SyncMaterialDto>
    {
        public SyncMaterialsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
