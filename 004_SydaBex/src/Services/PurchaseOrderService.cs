/*
 * Reads purchase orders from the XPO unit of work and maps each one to a PurchaseOrderDto with one
 * row per ordered product. GetAsync fetches a single order by GUID and throws when it is absent.
 * GetListAsync filters by an inclusive ModifyTime window and a destination store code, sorts by
 * ModifyTime and maps each order in turn. The shared mapper fills in row codes and barcodes from
 * the product's style when one exists.
 */
using DevExpress.Xpo;
using ZalleVel.MELRATRA;
using SydaBex.Interfaces;
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;

namespace SydaBex.Services
{
    public class PurchaseOrderService : BaseService, IReadOnlyService<PurchaseOrderDto,Guid, DateStoreListFilter>
    {
        public PurchaseOrderService(UnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public async Task<PurchaseOrderDto> GetAsync(Guid id)
        {
            var purchaseOrder = await unitOfWork.Query<PurchaseOrders>().FirstOrDefaultAsync(x => x.PurchaseOrderGuid == id);
            if (purchaseOrder == null)
            {
                throw new Exception("The PurchaseOrders with the specified PurchaseOrdersId does not exist");
            }
            return await MapXpoToDto(purchaseOrder);
        }

        public async Task<List<PurchaseOrderDto>> GetListAsync(DateStoreListFilter filter)
        {
            var xpoQuery = unitOfWork.Query<PurchaseOrders>().AsQueryable();
            if (filter.FromDate.HasValue)
            {
                xpoQuery = xpoQuery.Where(x => x.ModifyTime >= filter.FromDate);
            }
            if (filter.ToDate.HasValue)
            {
                xpoQuery = xpoQuery.Where(x => x.ModifyTime <= filter.ToDate);
            }
            // A null or empty store code means no store filter; otherwise the code must equal the
            // Code of the order's StoreId.
            if (!string.IsNullOrEmpty(filter.DestinationStoreCode))
            {
                xpoQuery = xpoQuery.Where(x => x.StoreId.Code == filter.DestinationStoreCode);
            }
            var xpoList = await xpoQuery.OrderBy(x => x.ModifyTime).ToListAsync();
            List<PurchaseOrderDto> purchaseOrdersDto = new List<PurchaseOrderDto>();
            // Orders are mapped one after another, and each awaits its own row lookups.
            foreach (var purchers in xpoList)
            {
                var purchaseOrderDto = await MapXpoToDto(purchers);
                purchaseOrdersDto.Add(purchaseOrderDto);
            }
            return purchaseOrdersDto;
        }

        private async Task<PurchaseOrderDto> MapXpoToDto(PurchaseOrders purchers)
        {
            // DeliveryStartDate is read with .Value, so an order without that date makes the
            // mapping throw. RowNumber takes each row's PurchaseOrderProductId rather than a
            // position counter.
            var purchersOrder = new PurchaseOrderDto
            {
                PurchaseOrderId = purchers.PurchaseOrderGuid,
                OrderDate = purchers.DeliveryStartDate.Value,
                CreateDate = purchers.CreateTime,
                OrderNumber = purchers.PurchaseOrderId,
                SupplierCode = purchers.SupplierId.Code,
                PurchaseOrdersDetails = new List<PurchaseOrderRowDto>(),
            };

            foreach (var row in purchers.PurchaseOrderProductsCollection)
            {
                var purchaseOrderRow = new PurchaseOrderRowDto
                {
                    Quantity = row.Quantity,
                    RowNumber = row.PurchaseOrderProductId,
                    ProductCode = row.ProductId.Code
                };
                // Two queries run per row: the first Styles entry for the product, then the first
                // StyleBarcodes entry for that style. With no style, the row keeps the product's
                // own code. With a style but no barcode, Barcode stays unset.
                var style = await unitOfWork.Query<Styles>().FirstOrDefaultAsync(x => x.ProductId == row.ProductId);
                if (style != null)
                {
                    purchaseOrderRow.ProductCode = style.ProductId.Code;
                    var barcode = await unitOfWork.Query<StyleBarcodes>().FirstOrDefaultAsync(x => x.StyleId == style);
                    if (barcode != null)
                    {
                        purchaseOrderRow.Barcode = barcode.Barcode;
                    }
                }
                purchersOrder.PurchaseOrdersDetails.Add(purchaseOrderRow);
            }
            return purchersOrder;
        }
    }
}
