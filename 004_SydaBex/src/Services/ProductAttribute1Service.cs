/*
 * Reads and saves ProductAttributes1 rows through the injected XPO UnitOfWork, mapping each row to
 * a ProductAttribute1Dto. Reads look up a row by Id or by Code. CreateUpdateAsync matches
 * ExternalId against Code and then commits on the same UnitOfWork, which also owns any object it
 * creates.
 */
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;

namespace SydaBex.Services
{
    public class ProductAttribute1Service(UnitOfWork unitOfWork) : BaseService(unitOfWork), ICruService<ProductAttribute1Dto, string, DateListFilter>
    {
        public async Task<ProductAttribute1Dto> GetAsync(string id)
        {
            // The Id is compared in its string form, so id must match exactly; when nothing
            // matches, a plain Exception is thrown.
            ProductAttributes1? fiscalPrinter = await unitOfWork.Query<ProductAttributes1>().FirstOrDefaultAsync(x => x.ProductAttribute1Id.ToString() == id);
            if (fiscalPrinter == null)
            {
                throw new Exception("No ProductAttribute1 found with this Id");
            }

            return MapXpoToDto(fiscalPrinter);
        }

        public async Task<ProductAttribute1Dto?> FindByCode(string code)
        {
            // Unlike GetAsync, a missing code returns null instead of throwing.
            ProductAttributes1? productAttribute1Xpo = await unitOfWork.Query<ProductAttributes1>().FirstOrDefaultAsync(x => x.Code == code);
            if (productAttribute1Xpo == null)
            {
                return null;
            }

            return MapXpoToDto(productAttribute1Xpo);
        }

        public async Task<List<ProductAttribute1Dto>> GetListAsync(DateListFilter filter)
        {
            // Loads every row and maps each one; an empty table yields an empty list.
            var list = await unitOfWork.Query<ProductAttributes1>().ToListAsync();
            return list.Select(x => MapXpoToDto(x)).ToList();
        }

        private ProductAttribute1Dto MapXpoToDto(ProductAttributes1 productAttribute1Xpo)
        {
            // ExternalId is filled from the Id, not from Code.
            return new ProductAttribute1Dto()
            {
                ExternalId = productAttribute1Xpo.ProductAttribute1Id.ToString(),
                Name = productAttribute1Xpo.Name,
            };
        }

        public async Task<ProductAttribute1Dto> CreateUpdateAsync(ProductAttribute1Dto productAttribute1Dto)
        {
            if (productAttribute1Dto == null)
            {
                throw new ArgumentException("ProductAttribute1Dto cannot be null");
            }

            // If a row with this Code exists, it is updated; otherwise a new object is created in
            // this UnitOfWork and inserted on commit.
            var productAttribute1Xpo = await unitOfWork.Query<ProductAttributes1>().FirstOrDefaultAsync(x => x.Code == productAttribute1Dto.ExternalId);
            if (productAttribute1Xpo == null)
            {
                // Create new
                productAttribute1Xpo = new ProductAttributes1(unitOfWork);
            }

            productAttribute1Xpo.Code = productAttribute1Dto.ExternalId;
            productAttribute1Xpo.Name = productAttribute1Dto.Name;
            // Saving always re-enables the row.
            productAttribute1Xpo.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed, not a copy re-read from the saved row.
            return productAttribute1Dto;
        }
    }
}
