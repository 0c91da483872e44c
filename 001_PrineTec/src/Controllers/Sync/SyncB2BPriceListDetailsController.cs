/*
 * Serves every B2BPriceListDetails row, projected to SyncB2BPriceListDetailDto, through the
 * inherited unfiltered GET at api/SyncB2BPriceListDetails.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncB2BPriceListDetailsController : SyncBaseController<B2BPriceListDetails, SyncB2BPriceListDetailDto>
    {
        public SyncB2BPriceListDetailsController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
