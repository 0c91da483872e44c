/*
 * Serves every AlternativeAddresses row, projected to SyncAlternativeAddressesDto, through the
 * inherited unfiltered GET at api/SyncAlternativeAddresses.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncAlternativeAddressesController : SyncBaseController<AlternativeAddresses, SyncAlternativeAddressesDto>
    {
        public SyncAlternativeAddressesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
