/*
 * Serves the whole Languages table as SyncLanguageDto records through the inherited GET at
 * api/SyncLanguages.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncLanguagesController : SyncBaseController<Languages, SyncLanguageDto>
    {
        public SyncLanguagesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
