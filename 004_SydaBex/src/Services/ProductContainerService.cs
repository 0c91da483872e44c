/*
 * Gives read-only access to ProductContainers whose container type code is PIL or PAL, ignoring
 * case, and maps them to ProductContainerDto with their detail lines. GetAsync and GetListAsync
 * both apply that type restriction before any other condition, then pass each row to MapXpoToDto.
 * GetListAsync can also narrow by a modify-time window and a destination store, and sorts the
 * result by ModifyTime ascending. MapXpoToDto runs one barcode query per detail line on the same
 * unit of work.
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
    public class ProductContainerService : BaseService, IReadOnlyService<ProductContainerDto, Guid, DateStoreListFilter>
    {
        public ProductContainerService(UnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// A container that exists but has another type code is reported as not found, exactly as a
        /// missing id is.
        /// </summary>
        public async Task<ProductContainerDto> GetAsync(Guid id)
        {
            var productContainerXpo = await unitOfWork.Query<ProductContainers>()
                .Where(x => x.ProductContainerTypeId.Code.ToUpper() == "PIL"
                || x.ProductContainerTypeId.Code.ToUpper() == "PAL")
                .FirstOrDefaultAsync(x => x.ProductContainerId == id);

            if (productContainerXpo == null)
            {
                throw new Exception("The ProductContainer with the specified ProductContainerId does not exist");
            }

            return await MapXpoToDto(productContainerXpo);
        }

        public async Task<List<ProductContainerDto>> GetListAsync(DateStoreListFilter filter)
        {

            var productContainerXpo = unitOfWork.Query<ProductContainers>()
                .Where(x => x.ProductContainerTypeId.Code.ToUpper() == "PIL"
                || x.ProductContainerTypeId.Code.ToUpper() == "PAL")
                .AsQueryable();

            // Both date bounds are inclusive and each is optional; for example, giving only
            // FromDate returns every matching container modified on or after it.
            if (filter.FromDate != null)
            {
                productContainerXpo = productContainerXpo.Where(x => x.ModifyTime >= filter.FromDate);
            }

            if (filter.ToDate != null)
            {
                productContainerXpo = productContainerXpo.Where(x => x.ModifyTime <= filter.ToDate);
            }

            // A null or empty store code applies no store filter; otherwise StoreId.Code must
            // equal it exactly.
            if (!string.IsNullOrEmpty(filter.DestinationStoreCode))
            {
                productContainerXpo = productContainerXpo.Where(x => x.StoreId.Code == filter.DestinationStoreCode);
            }

            // Sorting happens in the query before mapping, so the DTO list keeps ModifyTime order.
            var result = await productContainerXpo.OrderBy(x => x.ModifyTime).ToListAsync();

            var ProductContainersDto = new List<ProductContainerDto>();

            foreach (var productContainer in result)
            {
                ProductContainersDto.Add(await MapXpoToDto(productContainer));
            }

            return ProductContainersDto;
        }

        /// <summary>
        /// DeliveryStoreCode comes out null when the container has no delivery store.
        /// </summary>
        private async Task<ProductContainerDto> MapXpoToDto(ProductContainers productContainerXpo)
        {
            var productContainerDto = new ProductContainerDto
            {
                ProductContainerId = productContainerXpo.ProductContainerId,
                ProductContainerName = productContainerXpo.ProductContainerName,
                StoreCode = productContainerXpo.StoreId.Code,
                DeliveryStoreCode = productContainerXpo.DeliveryStoreId?.Code,
                CreateTime = productContainerXpo.CreateTime,
                ModifyTime = productContainerXpo.ModifyTime,
                ProductContainerDetails = new List<ProductContainerDetailDto>()
            };

            foreach (var productContainerDetail in productContainerXpo.ProductContainerDetailsCollection)
            {
                // Takes the first barcode row for the detail's style. Details whose style has no
                // barcode are left out of the DTO, so the list can be shorter than the collection:
                // three details with barcodes found for two give two entries.
                var barcodeDto = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.StyleId.StyleId == productContainerDetail.StyleId.StyleId);
                if (barcodeDto != null)
                {
                    // RowNumber is taken from the detail's RowId, not from its position in the
                    // list.
                    var productContainerDetailDto = new ProductContainerDetailDto
                    {
                        ProductCode = productContainerDetail.StyleId.ProductId.Code,
                        Quantity = productContainerDetail.Quantity,
                        RowNumber = productContainerDetail.RowId
                    };
                    if (barcodeDto != null)
                    {
                        productContainerDetailDto.Barcode = barcodeDto.Barcode;
                    }
                    productContainerDto.ProductContainerDetails.Add(productContainerDetailDto);
                }
               
            }

            return productContainerDto;
        }

    }
}
