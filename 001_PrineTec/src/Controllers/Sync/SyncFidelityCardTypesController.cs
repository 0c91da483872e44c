/*
 * Serves every FidelityCardTypes row, projected to SyncFidelityCardTypeDto, through the inherited
 * unfiltered GET at api/SyncFidelityCardTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncFidelityCardTypesController : SyncBaseController<FidelityCardTypes, SyncFidelityCardTypeDto>
    {
        public SyncFidelityCardTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
