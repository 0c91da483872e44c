/*
 * Serves every ClusterCategories row, projected to SyncClusterCategoryDto, through the inherited
 * unfiltered GET at api/SyncClusterCategories.
 */
using AutoMapper;
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.SyncModels;

namespace PrineTec.Controllers.Sync
{
    public class SyncClusterCategoriesController : SyncBaseController<ClusterCategories, SyncClusterCategoryDto>
    {
        public SyncClusterCategoriesController(UnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
