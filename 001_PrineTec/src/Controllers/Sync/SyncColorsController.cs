/*
 * Serves the whole Colors table as SyncColorDto records through the inherited GET at
 * api/SyncColors.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncColorsController : SyncBaseController<Colors, SyncColorDto>
    {
        public SyncColorsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
