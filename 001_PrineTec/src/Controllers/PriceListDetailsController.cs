/*
 * Exposes price list detail records over HTTP under api/PriceListDetails, passing each request to
 * the injected PriceListDetailService and turning the outcome into a status code. A detail is
 * addressed by two values together, a numeric price list id and a string product id, for both
 * reads and deletes. Every action catches any exception and returns 400 with only the exception's
 * message. The filter action fills in missing dates with fixed wide bounds before it queries.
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
    public class PriceListDetailsController : ControllerBase
    {
        private readonly PriceListDetailService _priceListDetailService;

        public PriceListDetailsController(PriceListDetailService priceService)
        {
            _priceListDetailService = priceService;
        }

        /// <summary>
        /// Both route segments are required. A priceListId that is not an integer fails model
        /// binding, and [ApiController] answers that with 400 before the action runs.
        /// </summary>
        [HttpGet("{priceListId}/{productId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PriceListDetailDto>> GetAsync(int priceListId, string productId)
        {
            try
            {
                var res = await _priceListDetailService.GetAsync(priceListId, productId);
                // A null result from the service means there is no detail for that pair, and it
                // becomes 404.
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
        public async Task<ActionResult<List<PriceListDetailDto>>> GetListAsync(
                DateTime? fromDate,
                DateTime? toDate,
                int? priceListId = 0,
                string storeCode = null)
        {
            try
            {
                PriceListFilter filter = new PriceListFilter();
                // Missing dates are replaced by the fixed early and late bounds here and on the
                // next line, so the filter always carries both bounds. For example, sending only
                // toDate leaves FromDate at the early bound.
                filter.FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1);
                filter.ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1);
                filter.SourceStoreCode = storeCode;
                // When the query omits priceListId it defaults to 0, and 0 is what the filter then
                // carries. How 0 is treated is up to the service.
                filter.PriceListId = priceListId.Value;
                var res = await _priceListDetailService.GetListAsync(filter);
                // Unlike GetAsync, a null list is not answered with 404. It is answered with 200
                // and an empty JSON array.
                if (res == null)
                {
                    return Ok(new List<PriceListDetailDto>());
                }
                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<PriceListDetailDto>> CreateUpdateAsync([FromBody]PriceListDetailDto priceListDetailDto)
        {
            try
            {
                // A single POST serves both create and update through one service call. Whatever
                // DTO the service returns is sent back with 200.
                var res = await _priceListDetailService.CreateUpdateAsync(priceListDetailDto);
                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// The template has no route segments, so priceListId and productId are bound from the
        /// query string.
        /// </summary>
        [HttpDelete]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> DeleteAsync(int priceListId, string productId)
        {
            try
            {
                // The action returns 200 with no body whenever the service call completes. A
                // missing detail is only reported if the service throws.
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
