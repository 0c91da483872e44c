/*
 * Serves the whole B2BPriceLists table as SyncB2BPriceListDto records through the inherited GET at
 * api/SyncB2BPriceLists.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncB2BPriceListsController : SyncBaseController<B2BPriceLists, SyncB2BPriceListDto>
    {
        public SyncB2BPriceListsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
