/*
 * Reports whether orders have been delivered: an order found by external code or by list filters
 * gets the status "DELIVERED" when at least one receipt row carries its OrderId, and "ORDERED"
 * otherwise. Both public methods run that same receipt check and pass the order and its status to
 * MapXpoToDto. All queries run on the unit of work passed to the base constructor.
 */
using ZalleVel.MELRATRA;
using DevExpress.Data.Linq.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Threading.Tasks;
using DevExpress.Xpo;
using SydaBex.Common;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;

namespace SydaBex.Services
{
    public class OrderStatusService : BaseService, IReadOnlyService<OrderStatusDto, string, DateStoreListFilter>
    {
        public OrderStatusService(UnitOfWork unitOfWork): base(unitOfWork)
        {
        }
        /// <summary>
        /// Looks the order up by ExternalCode, not by OrderId; if several orders share the code,
        /// the first one found is used.
        /// </summary>
        public async Task<OrderStatusDto> GetAsync(string id)
        {
            var orderXpo = await unitOfWork.Query<ZalleVel.MELRATRA.Orders>()
                    .FirstOrDefaultAsync(o => o.ExternalCode == id);

            // When no order has the external code, null is returned before the receipt query runs.
            var order = orderXpo;
            if (order == null)
                return null;
            var status = await unitOfWork.Query<ZalleVel.MELRATRA.Receipts>()
            .AnyAsync(r => r.OrderId == order.OrderId) ? "DELIVERED" : "ORDERED";

            return MapXpoToDto(order, status);
        }

        public async Task<List<OrderStatusDto>> GetListAsync(DateStoreListFilter filter)
        {
            var OrdersStatusDto = new List<OrderStatusDto>();

            var query = unitOfWork.Query<ZalleVel.MELRATRA.Orders>().AsQueryable();

            // Both date bounds are inclusive, so an order whose ModifyTime equals FromDate or
            // ToDate is kept, and a null bound leaves that side open.
            if (filter.FromDate.HasValue)
            {
                query = query.Where(x => x.ModifyTime >= filter.FromDate.Value);
            }

            if (filter.ToDate.HasValue)
            {
                query = query.Where(x => x.ModifyTime <= filter.ToDate.Value);
            }

            if (!string.IsNullOrEmpty(filter.DestinationStoreCode))
            {
                query = query.Where(x => x.DestinationStoreId.Code == filter.DestinationStoreCode);
            }

            // Orders come back oldest ModifyTime first, and each one then costs its own receipt
            // query, so 50 matching orders mean 51 queries in all.
            var OrderStatusXpo = await query.OrderBy(x => x.ModifyTime).ToListAsync();
            foreach (var order in OrderStatusXpo)
            {
                var status = await unitOfWork.Query<ZalleVel.MELRATRA.Receipts>()
                .AnyAsync(r => r.OrderId == order.OrderId) ? "DELIVERED" : "ORDERED";

                var OrderStatusDtos = MapXpoToDto(order, status);
                OrdersStatusDto.Add(OrderStatusDtos);
            }

            return OrdersStatusDto;
        }

        /// <summary>
        /// Only ExternalCode and the computed status reach the DTO; OrderId and every other order
        /// field are left out.
        /// </summary>
        private OrderStatusDto MapXpoToDto(ZalleVel.MELRATRA.Orders orderXpo, string status)
        {
            return new OrderStatusDto
            {
                ExternalCode = orderXpo.ExternalCode,
                Status = status
            };
        }
    }
}
