/*
 * Serves price list headers under api/PriceLists by passing each request to the injected
 * PriceListService and mapping the result to a status code. Each list is keyed by a single integer
 * id. Any exception from the service is caught and returned as 400, carrying only its message.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;


namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class PriceListsController : ControllerBase
    {
        private readonly PriceListService _priceListService;

        public PriceListsController(PriceListService priceService)
        {
            _priceListService = priceService;
        }

        [HttpGet("{priceListId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PriceListDto>> GetAsync(int priceListId)
        {
            try
            {
                var res = await _priceListService.GetAsync(priceListId);
                // A null result from the service means there is no price list with that id, and it
                // is answered with 404.
                if (res == null)
                {
                    return NotFound();
                }
                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<PriceListDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // Unlike the detail filter, missing dates stay null here, so how an open bound is
                // handled is left to the service.
                DateListFilter filter = new DateListFilter();
                filter.FromDate = fromDate;
                filter.ToDate = toDate;
                var res =  await _priceListService.GetListAsync(filter);
                // The list is returned as it is with 200, so a null result is not turned into 404
                // or an empty array here.
                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
        /// <summary>
        /// Create and update share this POST. The DTO the service returns is sent back unchanged
        /// with 200.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PriceListDto>> CreateUpdateAsync([FromBody] PriceListDto priceListDto)
        {
            try
            {
                var res = await _priceListService.CreateUpdateAsync(priceListDto);
                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// The route has no parameter, so priceListId is read from the query string, and a
        /// non-integer value fails binding with 400.
        /// </summary>
        [HttpDelete]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> DeleteAsync(int priceListId)
        {
            try
            {
                // If the call completes without an exception, the action always returns 200 with
                // an empty body.
                await _priceListService.DeleteAsync(priceListId);
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
