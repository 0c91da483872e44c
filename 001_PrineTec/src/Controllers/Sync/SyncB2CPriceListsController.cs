/*
 * Serves the whole B2CPriceLists table as SyncB2CPriceListDto records through the inherited GET at
 * api/SyncB2CPriceLists.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncB2CPriceListsController : SyncBaseController<B2CPriceLists, SyncB2CPriceListDto>
    {
        public SyncB2CPriceListsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
