/*
 * Reads and upserts ProductGroups through the shared UnitOfWork, exposing them as ProductGroupDto.
 * Reads match on the string form of ProductGroupId and return it as ExternalId, while
 * CreateUpdateAsync compares ExternalId with the Code column.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SydaBex.Services
{
    public class ProductGroupService : BaseService, ICruService<ProductGroupDto, string, DateListFilter>, ICreateUpdateService<ProductGroupDto, ProductGroupDto>
    {
        public ProductGroupService(UnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        /// <summary>
        /// Throws, rather than returning null, when no group's id string equals id.
        /// </summary>
        public async Task<ProductGroupDto> GetAsync(string id)
        {
            var productGroupXpo = await unitOfWork.Query<ProductGroups>()
                .FirstOrDefaultAsync(x => x.ProductGroupId.ToString() == id);

            if (productGroupXpo == null)
            {
                throw new Exception("The ProductGroup with specified ProductGroupId does not exist");
            }

            return MapXpoToDto(productGroupXpo);
        }

        /// <summary>
        /// Loads every group first, then maps each one in memory.
        /// </summary>
        public async Task<List<ProductGroupDto>> GetListAsync(DateListFilter filter)
        {
            return (await unitOfWork.Query<ProductGroups>()
                .ToListAsync())
                .Select(x => MapXpoToDto(x))
                .ToList();
        }


        /// <summary>
        /// Copies only the id string and Name into the DTO.
        /// </summary>
        private ProductGroupDto MapXpoToDto(ProductGroups productGroupXpo)
        {
            var productGroupDto = new ProductGroupDto
            {
                ExternalId = productGroupXpo.ProductGroupId.ToString(),
                Name = productGroupXpo.Name
            };

            return productGroupDto;
        }

        public async Task<ProductGroupDto> CreateUpdateAsync(ProductGroupDto productGroupDto)
        {
            if (productGroupDto == null)
            {
                throw new ArgumentException("ProductGroupDto cannot be null");
            }

            // Starts as null, so a null ExternalId skips the lookup and always leads to a new
            // group.
            ProductGroups productGroup = null;

            if(productGroupDto.ExternalId != null)
            {
                productGroup = await unitOfWork.Query<ProductGroups>().FirstOrDefaultAsync(x => x.Code == productGroupDto.ExternalId);
            }

            if (productGroup == null)
            {
                productGroup = new ProductGroups(unitOfWork);
            }

            // A new group created from a null ExternalId is stored with a null Code. IsEnabled is
            // forced true on every call.
            productGroup.Code = productGroupDto.ExternalId;
            productGroup.Name = productGroupDto.Name;
            productGroup.IsEnabled = true;

            // Commits everything pending in the unit of work; the caller gets back the same DTO it
            // passed in.
            await unitOfWork.CommitChangesAsync();

            return productGroupDto;
        }


    }
}
