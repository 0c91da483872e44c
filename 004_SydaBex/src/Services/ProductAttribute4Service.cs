/*
 * Reads and saves ProductAttributes4 rows through the injected XPO UnitOfWork, mapping each row to
 * a ProductAttribute4Dto. Single reads look up a row by Id. CreateUpdateAsync matches ExternalId
 * against Code and then commits on the same UnitOfWork, which also owns any object it creates.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class ProductAttribute4Service(UnitOfWork unitOfWork) : BaseService(unitOfWork), ICruService<ProductAttribute4Dto, string, DateListFilter>
    {
        public async Task<ProductAttribute4Dto> GetAsync(string id)
        {
            // The Id is compared in its string form, so id must match exactly; when nothing
            // matches, a plain Exception is thrown.
            ProductAttributes4? fiscalPrinter = await unitOfWork.Query<ProductAttributes4>().FirstOrDefaultAsync(x => x.ProductAttribute4Id.ToString() == id);
            if (fiscalPrinter == null)
            {
                throw new Exception("No ProductAttribute4 found with this Id");
            }

            return MapXpoToDto(fiscalPrinter);
        }

        public async Task<List<ProductAttribute4Dto>> GetListAsync(DateListFilter filter)
        {
            // Loads every row and maps each one; an empty table yields an empty list.
            var list = await unitOfWork.Query<ProductAttributes4>().ToListAsync();
            return list.Select(x => MapXpoToDto(x)).ToList();
        }

        private ProductAttribute4Dto MapXpoToDto(ProductAttributes4 productAttribute4Xpo)
        {
            // ExternalId is filled from the Id, not from Code.
            return new ProductAttribute4Dto()
            {
                ExternalId = productAttribute4Xpo.ProductAttribute4Id.ToString(),
                Name = productAttribute4Xpo.Name,
            };
        }

        public async Task<ProductAttribute4Dto> CreateUpdateAsync(ProductAttribute4Dto productAttribute4Dto)
        {
            if (productAttribute4Dto == null)
            {
                throw new ArgumentException("ProductAttribute4Dto cannot be null");
            }

            // If a row with this Code exists, it is updated; otherwise a new object is created in
            // this UnitOfWork and inserted on commit.
            var productAttribute4Xpo = await unitOfWork.Query<ProductAttributes4>().FirstOrDefaultAsync(x => x.Code == productAttribute4Dto.ExternalId);
            if (productAttribute4Xpo == null)
            {
                // Create new
                productAttribute4Xpo = new ProductAttributes4(unitOfWork);
            }

            productAttribute4Xpo.Code = productAttribute4Dto.ExternalId;
            productAttribute4Xpo.Name = productAttribute4Dto.Name;
            // Saving always re-enables the row.
            productAttribute4Xpo.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed, not a copy re-read from the saved row.
            return productAttribute4Dto;
        }
    }
}
