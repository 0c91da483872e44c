/*
 * Serves every AccountantKeysCategories row as a SyncAccountantKeyCategoryDto through the
 * inherited GET at api/SyncAccountantKeysCategories, with no filtering.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncAccountantKeysCategoriesController : SyncBaseController<AccountantKeysCategories, SyncAccountantKeyCategoryDto>
    {
        public SyncAccountantKeysCategoriesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
