/*
 * Reads and saves ProductAttributes0 rows through the injected XPO UnitOfWork, mapping each row to
 * a ProductAttribute0Dto. Reads look up a row by Id or by Code. CreateUpdateAsync matches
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
    public class ProductAttribute0Service(UnitOfWork unitOfWork) : BaseService(unitOfWork), ICruService<ProductAttribute0Dto, string, DateListFilter>
    {
        public async Task<ProductAttribute0Dto> GetAsync(string id)
        {
            // The Id is compared in its string form, so id must match exactly; when nothing
            // matches, a plain Exception is thrown.
            ProductAttributes0? fiscalPrinter = await unitOfWork.Query<ProductAttributes0>().FirstOrDefaultAsync(x => x.ProductAttribute0Id.ToString() == id);
            if (fiscalPrinter == null)
            {
                throw new Exception("No ProductAttribute0 found with this Id");
            }

            return MapXpoToDto(fiscalPrinter);
        }

        public async Task<ProductAttribute0Dto?> FindByCode(string code)
        {
            // Unlike GetAsync, a missing code returns null instead of throwing.
            ProductAttributes0? productAttribute1Xpo = await unitOfWork.Query<ProductAttributes0>().FirstOrDefaultAsync(x => x.Code == code);
            if (productAttribute1Xpo == null)
            {
                return null;
            }

            return MapXpoToDto(productAttribute1Xpo);
        }

        public async Task<List<ProductAttribute0Dto>> GetListAsync(DateListFilter filter)
        {
            // Loads every row and maps each one; an empty table yields an empty list.
            var list = await unitOfWork.Query<ProductAttributes0>().ToListAsync();
            return list.Select(x => MapXpoToDto(x)).ToList();
        }

        private ProductAttribute0Dto MapXpoToDto(ProductAttributes0 productAttribute0Xpo)
        {
            // ExternalId is filled from the Id, not from Code.
            return new ProductAttribute0Dto()
            {
                ExternalId = productAttribute0Xpo.ProductAttribute0Id.ToString(),
                Name = productAttribute0Xpo.Name,
            };
        }

        public async Task<ProductAttribute0Dto> CreateUpdateAsync(ProductAttribute0Dto productAttribute0Dto)
        {
            if (productAttribute0Dto == null)
            {
                throw new ArgumentException("ProductAttribute0Dto cannot be null");
            }

            // If a row with this Code exists, it is updated; otherwise a new object is created in
            // this UnitOfWork and inserted on commit.
            var productAttribute0Xpo = await unitOfWork.Query<ProductAttributes0>().FirstOrDefaultAsync(x => x.Code == productAttribute0Dto.ExternalId);
            if (productAttribute0Xpo == null)
            {
                // Create new
                productAttribute0Xpo = new ProductAttributes0(unitOfWork);
            }

            productAttribute0Xpo.Code = productAttribute0Dto.ExternalId;
            productAttribute0Xpo.Name = productAttribute0Dto.Name;
            // Saving always re-enables the row.
            productAttribute0Xpo.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed, not a copy re-read from the saved row.
            return productAttribute0Dto;
        }
    }
}
