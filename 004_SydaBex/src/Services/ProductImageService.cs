/*
 * Saves and reads product images through the unitOfWork inherited from BaseService.
 * CreateUpdateAsync checks the DTO, looks up its product and optional color by code, inserts or
 * updates the image matched on product code plus name, builds an icon from the image bytes, and
 * commits. GetAsync loads one image by id and maps it to a DTO.
 */
using System;
using System.Linq;
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using Microsoft.Extensions.Configuration;
using System.Threading.Tasks;
using System.Drawing;
using SydaBex.Helpers;
using NLog.Targets;

namespace SydaBex.Services
{
    public partial class ProductImageService : BaseService, ICruService<ProductImageDto, int, DateListFilter>
    {
        public ProductImageService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }
        /// <summary>
        /// Returns the DTO it was given rather than reading the saved row back, so callers get no
        /// ProductImageId from it.
        /// </summary>
        public async Task<ProductImageDto> CreateUpdateAsync(ProductImageDto productImageDto)
        {
            if (productImageDto == null)
            {
                throw new ArgumentException("ProductImageDto cannot be null!");
            }
            if(string.IsNullOrEmpty(productImageDto.ProductCode))
            {
                throw new ArgumentException("Product Image needs to be associated to a product!");
            }           
            var product = await unitOfWork.Query<Products>().FirstOrDefaultAsync(x => x.Code == productImageDto.ProductCode);
            if (product == null)
            {
                throw new ArgumentException("The Product with the given code " + productImageDto.ProductCode + " does not exist!");
            }
            // If ColorCode is empty, color stays null, so updating an existing image clears its
            // ColorId.
            Colors color = null;
            if (!string.IsNullOrEmpty(productImageDto.ColorCode))
            {
                color = await unitOfWork.Query<Colors>().FirstOrDefaultAsync(x => x.Code == productImageDto.ColorCode);
                if (color == null)
                {
                    throw new Exception("No color was found for code " + productImageDto.ColorCode);
                }
            }
            // Matching on product code and name means saving the same name twice for one product
            // overwrites the first row instead of adding another.
            var productImage = await unitOfWork.Query<ProductImages>().FirstOrDefaultAsync(x => x.ProductId.Code == productImageDto.ProductCode && x.Name == productImageDto.Name);
            if(productImage==null)
            {
                productImage = new ProductImages(unitOfWork);
            }
            var icon = Images.ConvertJPGToICO(productImageDto.ProductImage);
            productImage.ProductImageIcon = icon;
            productImage.ProductImage = productImageDto.ProductImage;
            productImage.Name = productImageDto.Name;
            productImage.IsDefault = productImageDto.IsDefault;
            productImage.ProductId = product;
            productImage.ModifyTime = DateTime.Now;
            productImage.ColorId = color;
            // The product's icon changes only when IsDefault is true; clearing IsDefault leaves
            // the previous icon on the product.
            if (productImageDto.IsDefault)
            {
                product.ImageIcon = icon;
            }
            // One commit saves the image and the product's icon change together.
            await unitOfWork.CommitChangesAsync();
            return productImageDto;
        }

        public async Task<ProductImageDto> GetAsync(int id)
        {
            var result = await unitOfWork.Query<ProductImages>().FirstOrDefaultAsync(x => x.ProductImageId == id);
            if (result == null)
            {
                return null;
            }
            // Only the image, icon and name are mapped; product code, color and IsDefault keep
            // their defaults.
            return new ProductImageDto()
            {
                ProductImage = result.ProductImage,
                ProductImageIcon = result.ProductImageIcon,
                Name =result.Name
            };
        }
    }
}
