/*
 * Reads order status records under api/OrdersStatus, either one by its external code or a list
 * filtered by date range and store, through OrderStatusService. Both actions map a null service
 * result to 404 and a value to 200. Any exception becomes a 400 carrying the message text. Nothing
 * here writes data.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class OrdersStatusController : ControllerBase
    {
        private readonly OrderStatusService _orderStatusService;

        public OrdersStatusController(OrderStatusService orderStatusService)
        {
            _orderStatusService = orderStatusService;
        }

        /// <summary>
        /// Returns an order.
        /// </summary>
        /// <param name="externalCode">the order Exteral Code</param>
        /// <returns>OrderStatus</returns>
        /// <response code="200">Returns an OrderStatus</response>
        /// <response code="404">If the order cannot be found</response>
        /// <response code="400">If searched for a null value</response>
        [HttpGet("{externalCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<OrderStatusDto>> GetAsync(string externalCode)
        {
            try
            {
                // The external code is taken as-is from the route segment, with no trimming or
                // case change, and passed to the lookup.
                var order = await _orderStatusService.GetAsync(externalCode);

                if (order == null)
                {
                    return NotFound();
                }

                return Ok(order);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// This method returns the list of all orders.
        /// </summary>
        /// <param name="fromDate">filter fromDate: date.timeOfDay parameter</param>
        /// <param name="toDate">filter toDate: date.timeOfDay parameter</param>
        /// <returns></returns>
        /// <param name="storeCode">Pass the store code or null for all the stores</param>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<OrderStatusDto>>> GetListAsync([FromQuery] DateTime? fromDate,
                                                                           DateTime? toDate, string storeCode)
        {
            try
            {
                // Unlike the orders list, the store code here fills DestinationStoreCode, so the
                // store filter applies to the destination side. Per the parameter docs, a null
                // store code means all stores. Missing dates widen to a fixed far-past and
                // far-future bound.
                var listfilter = new DateStoreListFilter
                {
                    FromDate = fromDate ?? new DateTime(1900, 01, 01),
                    ToDate = toDate ?? new DateTime(2100, 1, 1),
                    DestinationStoreCode = storeCode
                };
                var res = await _orderStatusService.GetListAsync(listfilter);

                // A null list gives 404, while an empty list is still a 200 with no items.
                if (res == null)
                    return NotFound();

                return Ok(res);
            }
            catch (Exception ex)
            {
                // Any exception from the service, including one caused by the filter values,
                // becomes a 400 with only the message.
                return BadRequest(ex.Message);
            }

        }
    }
}
