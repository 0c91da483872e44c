/*
 * Serves the whole GoodsAppearances table as SyncGoodsAppearanceDto records through the inherited
 * GET at api/SyncGoodsAppearances.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncGoodsAppearancesController : SyncBaseController<GoodsAppearances, SyncGoodsAppearanceDto>
    {
        public SyncGoodsAppearancesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
