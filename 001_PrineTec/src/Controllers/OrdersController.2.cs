/*
 * Serves orders under api/Orders: a lookup by id, a list filtered by dates and store, and a
 * create-or-update, each delegating to OrderService. Every action has the same shape: call the
 * service, map null to 404 and any value to 200, and catch any exception into a 400 whose body is
 * the exception message. Nothing is shared between calls except the injected service.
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
    public class OrdersController : ControllerBase
    {
        private readonly OrderService _orderService;

        public OrdersController(OrderService orderService)
        {
            _orderService = orderService;
        }

        /// <summary>
        /// Returns an order.
        /// </summary>
        /// <param name="orderId">The order id</param>
        /// <returns>Order</returns>
        /// <response code="200">Returns an Order</response>
        /// <response code="404">If the order cannot be found</response>
        /// <response code="400">If searched for a null value</response>
        [HttpGet("{orderId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<OrderDto>> GetById(Guid orderId)
        {
            try
            {
                // The orderId route segment must parse as a Guid. A malformed value fails model
                // binding, and [ApiController] answers 400 before this code runs.
                var order = await _orderService.GetAsync(orderId);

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
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<OrderDto>>> GetListAsync([FromQuery] DateTime? fromDate,
                                                                     DateTime? toDate, string storeCode)
        {
            try
            {
                // Absent dates default to a fixed wide range, so the service always receives both
                // bounds. The store code goes into SourceStoreCode exactly as given, including
                // null when the query omits it.
                var listfilter = new DateStoreListFilter {
                    FromDate = fromDate ?? new DateTime(1900, 01, 01),
                    ToDate = toDate ?? new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode
                };
                var res = await _orderService.GetListAsync(listfilter);

                // Only a null list maps to 404; an empty list still returns 200.
                if (res == null)
                    return NotFound();

                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

        /// <summary>
        /// Updates a order header and details.
        /// </summary>
        /// <param name="orderDto"></param>
        /// <returns></returns>
        /// <response code="200">If the order was found and updated</response>
        /// <response code="404">If the order cannot be found</response>
        /// <response code="400">If the order has null values</response>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<OrderDto>> CreateUpdateAsync([FromBody] OrderDto orderDto)
        {
            try
            {
                // OrderService decides whether the posted order is inserted or updated. The
                // controller only maps its null return to 404.
                var res = await _orderService.CreateUpdateAsync(orderDto);

                if (res == null)
                    return NotFound();

                return Ok(res);
            }
            catch (Exception ex)
            {
                // Exceptions from binding-free service work, such as invalid order data rejected
                // by the service, surface to the caller as a 400 with the message.
                return BadRequest(ex.Message);
            }
        }
    }
}
