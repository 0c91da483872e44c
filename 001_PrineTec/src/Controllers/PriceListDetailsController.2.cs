/*
 * Manages price list details under api/PriceListDetails, all through PriceListDetailService: read
 * one detail by price list and product, list details by dates, price list and store, create or
 * update a detail, and delete one. The controller is AllowAnonymous. Each action turns any
 * exception into a 400 carrying the exception message. Only the single lookup maps a null result
 * to 404; the list and create-or-update send whatever the service returns with 200.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class PriceListDetailsController : ControllerBase
    {
        private readonly PriceListDetailService _priceListDetailService;

        public PriceListDetailsController(PriceListDetailService priceService)
        {
            _priceListDetailService = priceService;
        }

        /// <summary>
        /// Returns a PriceListDetail.
        /// </summary>
        /// <param name="priceListId">The priceList Id</param>
        /// <param name="productId">the bardcodeId od the product</param>
        /// <returns>priceListDetail</returns>
        /// <response code="200">Returns a PriceListDetail</response>
        /// <response code="404">If the PriceListDetail cannot be found</response>
        /// <response code="400">If widrawn a null value</response>
        [HttpGet("{priceListId}/{productId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PriceListDetailDto>> GetAsync(int priceListId, string productId)
        {
            try
            {
                // A detail is identified by the pair of priceListId and productId, both taken from
                // the route. The priceListId segment must parse as an int, or binding answers 400
                // before this runs.
                var priceListDetail = await _priceListDetailService.GetAsync(priceListId, productId);
                if (priceListDetail == null)
                {
                    return NotFound();
                }

                return Ok(priceListDetail);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// This method returns the list of all priceListDetail in a StoreCode.
        /// </summary>
        /// <param name="fromDate">filter fromDate: date.timeOfDay parameter</param>
        /// <param name="toDate">filter toDate: date.timeOfDay parameter</param>
        /// <returns></returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<PriceListDetailDto>>> GetListAsync([FromQuery] DateTime? fromDate,
                                                             DateTime? toDate, int? priceListId = 0, string storeCode = null)
        {
            try
            {
                // When the query omits priceListId it defaults to 0, and when it omits storeCode
                // that defaults to null and lands in SourceStoreCode. For example, ?priceListId=5
                // with no dates gives PriceListId 5 over the wide default date range.
                var listfilter = new PriceListFilter 
                { 
                    FromDate = fromDate ?? new DateTime(1900, 01, 01), 
                    ToDate = toDate ?? new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode,
                    PriceListId = priceListId.Value
                };

                // There is no null check on this result, so whatever the service returns is sent
                // back with 200.
                var res = await _priceListDetailService.GetListAsync(listfilter);

                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

        /// <summary>
        /// Creates or updates a priceListDetail .
        /// </summary>
        /// <param name="priceListDetailDto"></param>
        /// <returns>PriceListDetail</returns>
        /// <response code="200">Returns a PriceListDetail</response>
        /// <response code="404">If the PriceListDetail cannot be found</response>
        /// <response code="400">If the PriceListDetail has null values</response>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PriceListDetailDto>> CreateUpdateAsync([FromBody] PriceListDetailDto priceListDetailDto)
        {
            try
            {
                var priceListDetail = await _priceListDetailService.CreateUpdateAsync(priceListDetailDto);

                // The result is returned with 200 regardless of its value, since this action has
                // no not-found branch.
                return Ok(priceListDetail);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Removes the detail identified by priceListId and productId, both bound from the query
        /// string because the route has no placeholders. The action answers 200 as soon as the
        /// service call completes without throwing, and any exception becomes a 400 with the
        /// message.
        /// </summary>
        [HttpDelete]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> DeleteAsync(int priceListId, string productId)
        {
            try
            {
                await _priceListDetailService.DeleteAsync(priceListId, productId);

                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
