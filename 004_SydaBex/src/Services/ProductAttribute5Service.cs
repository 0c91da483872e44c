/*
 * Reads and saves ProductAttributes5 rows through the injected XPO UnitOfWork, mapping each row to
 * a ProductAttribute5Dto. Single reads look up a row by Id. CreateUpdateAsync matches ExternalId
 * against Code and then commits on the same UnitOfWork, which also owns any object it creates.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;

namespace SydaBex.Services
{
    public class ProductAttribute5Service(UnitOfWork unitOfWork) : BaseService(unitOfWork), ICruService<ProductAttribute5Dto, string, DateListFilter>
    {
        public async Task<ProductAttribute5Dto> GetAsync(string id)
        {
            // The Id is compared in its string form, so id must match exactly; when nothing
            // matches, a plain Exception is thrown.
            ProductAttributes5? fiscalPrinter = await unitOfWork.Query<ProductAttributes5>().FirstOrDefaultAsync(x => x.ProductAttribute5Id.ToString() == id);
            if (fiscalPrinter == null)
            {
                throw new Exception("No ProductAttribute5 found with this Id");
            }

            return MapXpoToDto(fiscalPrinter);
        }

        public async Task<List<ProductAttribute5Dto>> GetListAsync(DateListFilter filter)
        {
            // Loads every row and maps each one; an empty table yields an empty list.
            var list = await unitOfWork.Query<ProductAttributes5>().ToListAsync();
            return list.Select(x => MapXpoToDto(x)).ToList();
        }

        private ProductAttribute5Dto MapXpoToDto(ProductAttributes5 productAttribute5Xpo)
        {
            // ExternalId is filled from the Id, not from Code.
            return new ProductAttribute5Dto()
            {
                ExternalId = productAttribute5Xpo.ProductAttribute5Id.ToString(),
                Name = productAttribute5Xpo.Name,
            };
        }

        public async Task<ProductAttribute5Dto> CreateUpdateAsync(ProductAttribute5Dto productAttribute5Dto)
        {
            if (productAttribute5Dto == null)
            {
                throw new ArgumentException("ProductAttribute5Dto cannot be null");
            }

            // If a row with this Code exists, it is updated; otherwise a new object is created in
            // this UnitOfWork and inserted on commit.
            var productAttribute5Xpo = await unitOfWork.Query<ProductAttributes5>().FirstOrDefaultAsync(x => x.Code == productAttribute5Dto.ExternalId);
            if (productAttribute5Xpo == null)
            {
                // Create new
                productAttribute5Xpo = new ProductAttributes5(unitOfWork);
            }

            productAttribute5Xpo.Code = productAttribute5Dto.ExternalId;
            productAttribute5Xpo.Name = productAttribute5Dto.Name;
            // Saving always re-enables the row.
            productAttribute5Xpo.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed, not a copy re-read from the saved row.
            return productAttribute5Dto;
        }
    }
}
