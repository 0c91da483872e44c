/*
 * Serves read-only product container queries, one lookup by Guid and one list filtered by dates
 * and store, both handed to ProductContainerService. Null results map to 404, values to 200, and
 * any thrown exception to 400 with its message. Unlike the attribute controllers, it derives from
 * ControllerBase and carries no AllowAnonymous attribute.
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
    public class ProductContainersController : ControllerBase
    {
        private readonly ProductContainerService _productContainerService;
        public ProductContainersController(ProductContainerService productContainerService)
        {
            _productContainerService = productContainerService;
        }

        /// <summary>
        /// Get ProductContainerDto by productContainerID
        /// </summary>
        /// <param name="productContainerId">Id of product container to get</param>
        /// <returns>A product container</returns>
        [HttpGet("productContainerId")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductContainerDto>> GetAsync(Guid productContainerId)
        {
            try
            {
                // The id comes from the query string because the route segment is literal; with
                // ApiController, a value that is not a valid Guid fails model binding and gets an
                // automatic 400 before this action runs.
                var productContainerDto = await _productContainerService.GetAsync(productContainerId);
                if (productContainerDto == null)
                {
                    return NotFound();
                }
                return Ok(productContainerDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Get al list of product container between two dates by store Code
        /// </summary>
        /// <param name="fromDate">Start date of product update</param>
        /// <param name="toDate">End date of product update</param>
        /// <param name="storeCode">Store code</param>
        /// <returns>A list of product container updated between two dates</returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<ProductContainerDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate, string storeCode)
        {
            try
            {
                // Missing bounds fall back to a far-past start and a far-future end, so leaving
                // out either date widens the range instead of failing; storeCode goes through
                // unchanged and may be null.
                var filter = new DateStoreListFilter()
                {
                    FromDate = fromDate ?? new DateTime(1900, 01, 01),
                    ToDate = toDate ?? new DateTime(2100, 01, 01),
                    DestinationStoreCode = storeCode,
                };
            

                var productContainerDto = await _productContainerService.GetListAsync(filter);
                if (productContainerDto == null)
                {
                    return NotFound();
                }
                return Ok(productContainerDto);
            }
            catch (Exception ex)
            {
                // Failures in building the filter and in running the query both end here as a 400
                // with the exception text.
                return BadRequest(ex.Message);
            }
        }



    }
}
