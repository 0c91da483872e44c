/*
 * Reads order statuses over HTTP, either one by its external code or a list filtered by date range
 * and source store. Both actions delegate to the injected order status service. A null result maps
 * to 404, a value maps to 200, and any exception becomes 400 carrying the exception message.
 */
using Microsoft.AspNetCore.Mvc;
using SydaBex.Services;
using SydaBex.Models;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;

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
        /// The external code is a free string, so a code spelled exactly "filter" is taken by the
        /// literal filter route and cannot be fetched here.
        /// </summary>
        [HttpGet("{externalCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<OrderStatusDto?>> GetAsync(string externalCode)
        {
            try
            {
                var result = await _orderStatusService.GetAsync(externalCode);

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
        public async Task<ActionResult<List<OrderStatusDto>?>> GetListAsync(DateTime? fromDate, DateTime? toDate, string storeCode)
        {
            try
            {
                // Uses the same defaults as the order list: missing dates become 1900-01-01 and
                // 2100-01-01, and storeCode filters on the source store.
                var input = new SydaBex.Models.InterfaceModels.DateStoreListFilter
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode
                };

                var result = await _orderStatusService.GetListAsync(input);

                // Only a null list gives 404, so an empty result still returns 200.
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
