using DevExpress.Xpo;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using ZalleVel.MELRATRA;

namespace SydaBex.Services
{
    public partial class ProductImageService
    {
        /// <summary>
        /// The pictures changed in the filter's period (all of them without a filter), each as GetAsync returns it.
        /// </summary>
        public async Task<List<ProductImageDto>> GetListAsync(DateListFilter input)
        {
            var from = input?.FromDate ?? DateTime.MinValue;
            var to = input?.ToDate ?? DateTime.MaxValue;
            var images = await unitOfWork.Query<ProductImages>().Where(x => x.ModifyTime >= from && x.ModifyTime <= to).ToListAsync();
            return images.Select(x => new ProductImageDto { ProductImage = x.ProductImage, ProductImageIcon = x.ProductImageIcon, Name = x.Name }).ToList();
        }
    }
}
