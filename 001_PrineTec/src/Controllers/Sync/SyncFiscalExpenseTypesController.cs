/*
 * Serves every FiscalExpenseTypes row, projected to SyncFiscalExpenseTypeDto, through the
 * inherited unfiltered GET at api/SyncFiscalExpenseTypes.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncFiscalExpenseTypesController : SyncBaseController<FiscalExpenseTypes, SyncFiscalExpenseTypeDto>
    {
        public SyncFiscalExpenseTypesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
