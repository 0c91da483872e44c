/*
 * Serves the whole Compositions table as SyncCompositionDto records through the inherited GET at
 * api/SyncCompositions.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncCompositionsController : SyncBaseController<Compositions, SyncCompositionDto>
    {
        public SyncCompositionsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
