/*
 * Reads purchase orders under api/PurchaseOrders through PurchaseOrderService, either one by Guid
 * or a list filtered by date window and destination store. Errors are reported as ErrorResult
 * objects with fixed codes and messages. Callers get ERR_NOT_FOUND, ERR_FETCH_DETAIL or
 * ERR_FETCH_LIST rather than the exception's text.
 */
using DevExpress.Data.Filtering;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Net.Http.Headers;
using System.Runtime;
namespace PrineTec.Controllers
    {
    [Route("api/[controller]")]
    [ApiController]
    public class PurchaseOrdersController : ControllerBase
    {
        private readonly PurchaseOrderService _purchaseOrderService;

        public PurchaseOrdersController(PurchaseOrderService purchaseOrderService)
        {
            _purchaseOrderService = purchaseOrderService;
        }

        [HttpGet("{purchaseOrderId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PurchaseOrderDto>> GetAsync(Guid purchaseOrderId)
        {
            try
            {
                // The route value is typed Guid, so [ApiController] rejects a segment that does
                // not parse as one with 400 before this body runs.
                var result = await _purchaseOrderService.GetAsync(purchaseOrderId);
                if (result == null)
                {
                    return NotFound(new ErrorResult("ERR_NOT_FOUND", "The specified purchase order was not found."));
                }
                return Ok(result);
            }
            catch (Exception ex)
            {
                // The caught exception is not put in the response, so the client only learns which
                // operation failed.
                return BadRequest(new ErrorResult("ERR_FETCH_DETAIL", "An error occurred while fetching the purchase order details."));
            }
        }

        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<PurchaseOrderDto>>> GetList(DateTime? fromDate, DateTime? toDate, string storeCode)
        {
            try
            {
                // Each missing date falls back to its 1900 or 2100 bound on its own. storeCode is
                // copied unchanged, so it is null when the query omits it.
                var filter = new DateStoreListFilter
                {
                    FromDate = fromDate == null ? new DateTime(1900, 1, 1) : fromDate,
                    ToDate = toDate == null ? new DateTime(2100, 1, 1) : toDate,
                    DestinationStoreCode = storeCode
                };
                
                var result = await _purchaseOrderService.GetListAsync( filter);

                // There is no null check here, so a null or empty list is still sent with 200.
                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(new ErrorResult("ERR_FETCH_LIST", "An error occurred while fetching the purchase orders."));
            }
        }

    }
}
