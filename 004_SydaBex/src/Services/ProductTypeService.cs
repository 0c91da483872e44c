/*
 * Reads and writes product types through the XPO unit of work held by the base service, converting
 * between persistent ProductTypes objects and ProductTypeDto. A single read matches the string id
 * against the text form of ProductTypeId and fails when nothing matches, while a list read returns
 * every record. CreateUpdateAsync finds a record by Code or creates one, then commits at once.
 */
using System;
using ZalleVel.MELRATRA;
using SydaBex.Models;
using DevExpress.Xpo;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using DevExpress.Data.Filtering;

namespace SydaBex.Services
{
    public class ProductTypeService : BaseService, ICruService<ProductTypeDto, string, DateListFilter>
    {

        public ProductTypeService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        /// <summary>
        /// Compares ProductTypeId.ToString() with id, so the id must be written exactly as that
        /// conversion prints it; a miss throws instead of returning null.
        /// </summary>
        public async Task<ProductTypeDto> GetAsync(string id)
        {
            var productTypeXpo = await unitOfWork.Query<ZalleVel.MELRATRA.ProductTypes>().FirstOrDefaultAsync(x => x.ProductTypeId.ToString() == id);
            if (productTypeXpo == null)
            {
                throw new Exception("No ProductType found with this Id");
            }
            return MapXpoToDto(productTypeXpo);

        }

        /// <summary>
        /// The filter argument is not used, so every product type is loaded and mapped.
        /// </summary>
        public async Task<List<ProductTypeDto>> GetListAsync(DateListFilter filter)
        {
            var listXPO = await unitOfWork.Query<ProductTypes>().ToListAsync();

            return listXPO.Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();
        }

        private ProductTypeDto MapXpoToDto(ProductTypes productTypeXpo)
        {
            var productTypeDto = new ProductTypeDto
            {
                ExternalId = productTypeXpo.ProductTypeId.ToString(),
                Name = productTypeXpo.Name,
            };
            return productTypeDto;
        }

        public async Task<ProductTypeDto> CreateUpdateAsync(ProductTypeDto productTypeDto)
        {
            if (productTypeDto == null)
            {
                throw new ArgumentException("ProductTypeDto cannot be null");
            }

            // A null ExternalId skips the lookup and always creates a new record, which then gets
            // a null Code.
            ZalleVel.MELRATRA.ProductTypes productTypeXpo = null;
            if (productTypeDto.ExternalId != null)
            {
                productTypeXpo = await unitOfWork.Query<ZalleVel.MELRATRA.ProductTypes>()
                    .FirstOrDefaultAsync(x => x.Code == productTypeDto.ExternalId);
            }
            if (productTypeXpo == null)
            {
                productTypeXpo = new ZalleVel.MELRATRA.ProductTypes(unitOfWork);
            }
            productTypeXpo.Code = productTypeDto.ExternalId;
            productTypeXpo.Name = productTypeDto.Name;
            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed in, so nothing set on the record during the save
            // is read back into it.
            return productTypeDto;
        }



    }
}
