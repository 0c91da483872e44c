/*
 * Exposes orders over HTTP: fetch by Guid id, list by date range and source store, and
 * create-or-update from a posted order. Each action delegates to the injected order service and
 * returns 404 when the service yields null and 200 with the value otherwise. Any exception is
 * caught and answered with 400, with the exception message as the body.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using SydaBex.Services;
using SydaBex.Models;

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
        /// A literal segment takes precedence over a parameter segment, so api/Orders/filter always
        /// reaches GetListAsync and never this action. Ids that are not valid Guids fail binding
        /// and get an automatic 400.
        /// </summary>
        [HttpGet("{orderId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<OrderDto>> GetById(Guid orderId)
        {
            try
            {
                var result = await _orderService.GetAsync(orderId);

                if (result is null)
                {
                    return NotFound();
                }

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<OrderDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate, string storeCode)
        {
            try
            {
                // Omitted dates widen to 1900-01-01 and 2100-01-01, and storeCode is matched
                // against the source store. A request carrying only storeCode therefore lists that
                // store's orders across the whole default range.
                var input = new SydaBex.Models.InterfaceModels.DateStoreListFilter
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode
                };

                var result = await _orderService.GetListAsync(input);

                // An empty list is not null, so a filter that matches nothing still returns 200.
                if (result is null)
                {
                    return NotFound();
                }

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]

        public async Task<ActionResult<OrderDto?>> CreateUpdateAsync([FromBody] OrderDto orderDto)
        {
            try
            {
                var result = await _orderService.CreateUpdateAsync(orderDto);

                if (result is null)
                {
                    return NotFound();
                }

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
