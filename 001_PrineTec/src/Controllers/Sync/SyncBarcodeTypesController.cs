/*
 * Serves the whole BarcodeTypes table as SyncBarcodeTypeDto records through the inherited GET at
 * api/SyncBarcodeTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncBarcodeTypesController : SyncBaseController<BarcodeTypes, SyncBarcodeTypeDto>
    {
        public SyncBarcodeTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
