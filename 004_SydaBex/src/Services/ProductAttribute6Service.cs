/*
 * Reads and upserts ProductAttributes6 rows through the UnitOfWork held by BaseService, exposing
 * them as ProductAttribute6Dto. Reads match on the string form of ProductAttribute6Id and return
 * that string as ExternalId. CreateUpdateAsync instead compares ExternalId with the Code column,
 * so the read side and the write side key on different fields.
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
    public class ProductAttribute6Service : BaseService, ICruService<ProductAttribute6Dto, string, DateListFilter>, ICreateUpdateService<ProductAttribute6Dto,ProductAttribute6Dto>
    {
        public ProductAttribute6Service(UnitOfWork unitOfWork) : base(unitOfWork)
        {

        }

        /// <summary>
        /// Compares id with the stored id's string form and throws a plain Exception, rather than
        /// returning null, when nothing matches.
        /// </summary>
        public async Task<ProductAttribute6Dto> GetAsync(string id)
        {
            var productAttribute6Xpo = await unitOfWork.Query<ProductAttributes6>()
                .FirstOrDefaultAsync(x => x.ProductAttribute6Id.ToString() == id);

            if (productAttribute6Xpo == null)
            {
                throw new Exception("No ProductAttribute6 found with this Id");
            }

            return MapXpoToDto(productAttribute6Xpo);
        }

        /// <summary>
        /// Loads every row first and then maps each one in memory, in whatever order the query
        /// returns them.
        /// </summary>
        public async Task<List<ProductAttribute6Dto>> GetListAsync(DateListFilter filter)
        {
            return (await unitOfWork.Query<ProductAttributes6>()
                .ToListAsync())
                .Select(x => MapXpoToDto(x))
                .ToList();
        }


        /// <summary>
        /// Copies only the id string and Name; Code and IsEnabled do not reach the DTO.
        /// </summary>
        private ProductAttribute6Dto MapXpoToDto(ProductAttributes6 productAttribute6Xpo)
        {
            var productAttribute6Dto = new ProductAttribute6Dto
            {
                ExternalId = productAttribute6Xpo.ProductAttribute6Id.ToString(),
                Name = productAttribute6Xpo.Name
            };

            return productAttribute6Dto;
        }

        /// <summary>
        /// Upserts keyed on Code equal to ExternalId: a match is overwritten, otherwise a new row
        /// is created inside the unit of work. IsEnabled is forced true, so a disabled row is
        /// re-enabled.
        /// </summary>
        public async Task<ProductAttribute6Dto> CreateUpdateAsync(ProductAttribute6Dto productAttribute6Dto)
        {
            if (productAttribute6Dto == null)
            {
                throw new ArgumentException("ProductAttribute6Dto cannot be null");
            }

            var productAttribute6 = await unitOfWork.Query<ProductAttributes6>().FirstOrDefaultAsync(x => x.Code == productAttribute6Dto.ExternalId);

            if (productAttribute6 == null)
            {
                productAttribute6 = new ProductAttributes6(unitOfWork);
            }

            productAttribute6.Code = productAttribute6Dto.ExternalId;
            productAttribute6.Name = productAttribute6Dto.Name;
            productAttribute6.IsEnabled = true;

            // Commits the whole unit of work, so any other changes it is tracking are saved with
            // this one.
            await unitOfWork.CommitChangesAsync();

            // Returns the caller's DTO as it was passed in, not a mapping of the saved row.
            return productAttribute6Dto;
        }


    }
}
