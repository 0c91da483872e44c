/*
 * Reads and saves ProductAttributes3 rows through the injected XPO UnitOfWork, mapping each row to
 * a ProductAttribute3Dto. Reads look up a row by Id or by Code. CreateUpdateAsync matches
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
    public class ProductAttribute3Service(UnitOfWork unitOfWork) : BaseService(unitOfWork), ICruService<ProductAttribute3Dto, string, DateListFilter>
    {
        public async Task<ProductAttribute3Dto> GetAsync(string id)
        {
            // The Id is compared in its string form, so id must match exactly; when nothing
            // matches, a plain Exception is thrown.
            ProductAttributes3? fiscalPrinter = await unitOfWork.Query<ProductAttributes3>().FirstOrDefaultAsync(x => x.ProductAttribute3Id.ToString() == id);
            if (fiscalPrinter == null)
            {
                throw new Exception("No ProductAttribute3 found with this Id");
            }

            return MapXpoToDto(fiscalPrinter);
        }

        public async Task<ProductAttribute3Dto?> FindByCode(string code)
        {
            // Unlike GetAsync, a missing code returns null instead of throwing.
            ProductAttributes3? productAttribute1Xpo = await unitOfWork.Query<ProductAttributes3>().FirstOrDefaultAsync(x => x.Code == code);
            if (productAttribute1Xpo == null)
            {
                return null;
            }

            return MapXpoToDto(productAttribute1Xpo);
        }

        public async Task<List<ProductAttribute3Dto>> GetListAsync(DateListFilter filter)
        {
            // Loads every row and maps each one; an empty table yields an empty list.
            var list = await unitOfWork.Query<ProductAttributes3>().ToListAsync();
            return list.Select(x => MapXpoToDto(x)).ToList();
        }

        private ProductAttribute3Dto MapXpoToDto(ProductAttributes3 productAttribute3Xpo)
        {
            // ExternalId is filled from the Id, not from Code.
            return new ProductAttribute3Dto()
            {
                ExternalId = productAttribute3Xpo.ProductAttribute3Id.ToString(),
                Name = productAttribute3Xpo.Name,
            };
        }

        public async Task<ProductAttribute3Dto> CreateUpdateAsync(ProductAttribute3Dto productAttribute3Dto)
        {
            if (productAttribute3Dto == null)
            {
                throw new ArgumentException("ProductAttribute3Dto cannot be null");
            }

            // If a row with this Code exists, it is updated; otherwise a new object is created in
            // this UnitOfWork and inserted on commit.
            var productAttribute3Xpo = await unitOfWork.Query<ProductAttributes3>().FirstOrDefaultAsync(x => x.Code == productAttribute3Dto.ExternalId);
            if (productAttribute3Xpo == null)
            {
                // Create new
                productAttribute3Xpo = new ProductAttributes3(unitOfWork);
            }

            productAttribute3Xpo.Code = productAttribute3Dto.ExternalId;
            productAttribute3Xpo.Name = productAttribute3Dto.Name;
            // Saving always re-enables the row.
            productAttribute3Xpo.IsEnabled = true;

            await unitOfWork.CommitChangesAsync();
            // Returns the caller's DTO as passed, not a copy re-read from the saved row.
            return productAttribute3Dto;
        }
    }
}
