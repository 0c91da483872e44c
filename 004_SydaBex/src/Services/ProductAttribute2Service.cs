/*
 * Reads and saves ProductAttributes2 rows through the injected XPO UnitOfWork, mapping each row to
 * a ProductAttribute2Dto. Reads look up a row by Id or by Code. CreateUpdateAsync matches
 * ExternalId against Code and then commits on the same UnitOfWork, which also owns any object it
 * creates.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class ProductAttribute2Service(UnitOfWork unitOfWork) : BaseService(unitOfWork), ICruService<ProductAttribute2Dto, string, DateListFilter>
    {
        public async Task<ProductAttribute2Dto> GetAsync(string id)
        {
            // The Id is compared in its string form, so id must match exactly; when nothing
            // matches, a plain Exception is thrown.
            ProductAttributes2? fiscalPrinter = await unitOfWork.Query<ProductAttributes2>().FirstOrDefaultAsync(x => x.ProductAttribute2Id.ToString() == id);
            if (fiscalPrinter == null)
            {
                throw new Exception("No ProductAttribute2 found with this Id");
            }

            return MapXpoToDto(fiscalPrinter);
        }

        public async Task<ProductAttribute2Dto?> FindByCode(string code)
        {
            // Unlike GetAsync, a missing code returns null instead of throwing.
            ProductAttributes2? productAttribute1Xpo = await unitOfWork.Query<ProductAttributes2>().FirstOrDefaultAsync(x => x.Code == code);
            if (productAttribute1Xpo == null)
            {
                return null;
            }

            return MapXpoToDto(productAttribute1Xpo);
        }

        public async Task<List<ProductAttribute2Dto>> GetListAsync(DateListFilter filter)
        {
            // Loads every row and maps each one; an empty table yields an empty list.
            var list = await unitOfWork.Query<ProductAttributes2>().ToListAsync();
            return list.Select(x => MapXpoToDto(x)).ToList();
        }

        private ProductAttribute2Dto MapXpoToDto(ProductAttributes2 productAttribute2Xpo)
        {
            // ExternalId is filled from the Id, not from Code.
            return new ProductAttribute2Dto()
            {
                ExternalId = productAttribute2Xpo.ProductAttribute2Id.ToString(),
                Name = productAttribute2Xpo.Name,
            };
        }

        public async Task<ProductAttribute2Dto> CreateUpdateAsync(ProductAttribute2Dto productAttribute2Dto)
        {
            if (productAttribute2Dto == null)
            {
                throw new ArgumentException("ProductAttribute2Dto cannot be null");
            }

            // If a row with this Code exists, it is updated; otherwise a new object is created in
            // this UnitOfWork and inserted on commit.
            var productAttribute2Xpo = await unitOfWork.Query<ProductAttributes2>().FirstOrDefaultAsync(x => x.Code == productAttribute2Dto.ExternalId);
            if (productAttribute2Xpo == null)
            {
                // Create new
                productAttribute2Xpo = new ProductAttributes2(unitOfWork);
            }

            productAttribute2Xpo.Code = productAttribute2Dto.ExternalId;
            productAttribute2Xpo.Name = productAttribute2Dto.Name;
            // Saving always re-enables the row.
            productAttribute2Xpo.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed, not a copy re-read from the saved row.
            return productAttribute2Dto;
        }
    }
}
