/*
 * Serves store visitor records over HTTP to any caller, since the class is marked AllowAnonymous.
 * It offers a filtered read and a bulk save, both passed straight to StoreVisitorsService. Neither
 * action keeps state between requests. Each one turns its input into a single service call and
 * maps any exception thrown there to a 400 response carrying only the exception message.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its Controller suffix, so the
    /// actions live under api/StoreVisitors.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class StoreVisitorsController : ControllerBase
    {
        private readonly StoreVisitorsService _storeVisitorsService;

        public StoreVisitorsController(StoreVisitorsService storeVisitorsService)
        {
            _storeVisitorsService = storeVisitorsService;
        }

        /// <summary>
        /// Get list of store visitors
        /// </summary>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>List of store visitors</returns>
        [HttpGet("filter")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<StoreVisitorDto>>> GetListAsync(
            DateTime? fromDate, 
            DateTime? toDate,
            string? storeCode = null)
        {
            try
            {
                // Missing bounds are replaced by fixed dates so the service always gets both ends.
                // A call with only toDate set searches from the start of year 1900 up to that
                // value. storeCode stays null when omitted and is passed on as is.
                DateStoreListFilter dateStoreListFilter = new()
                {
                    FromDate = fromDate ?? new DateTime(1900, 1, 1),
                    ToDate = toDate ?? new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode
                };
                List<StoreVisitorDto> storeVisitors = await _storeVisitorsService.GetListAsync(dateStoreListFilter);
                // Whatever list the service returns goes out with 200, including an empty one.
                return Ok(storeVisitors);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Save store visitors
        /// </summary>
        /// <param name="storeVisitors">List of store visitors</param>
        /// <returns>No content</returns>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult> SaveStoreVisitors([FromBody] List<StoreVisitorDto> storeVisitors)
        {
            try
            {
                // The whole posted list goes to the service in one call. The success text is
                // returned whenever that call completes without throwing.
                await _storeVisitorsService.CreateUpdateListAsync(storeVisitors);
                return Ok("Store visitors successfully updated.");
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
