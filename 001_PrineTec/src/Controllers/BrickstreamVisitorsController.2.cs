/*
 * Exposes anonymous HTTP endpoints under api/BrickstreamVisitors for store visitor counts. The GET
 * filter action turns optional query values into a DateStoreListFilter and returns the service's
 * list. POST reads the raw request body as XML text and passes it to StoreVisitorsService for
 * conversion into visitors and time slots. Both actions use the single injected service and keep
 * no other state.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    /// <summary>
    /// Class with functions for <see cref="StoreVisitor"/> and <see cref="StoreVisitorTimeSlot"/>.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class BrickstreamVisitorsController : ControllerBase
    {
        private readonly StoreVisitorsService _storeVisitorsService;

        public BrickstreamVisitorsController(StoreVisitorsService storeVisitorsService)
        {
            _storeVisitorsService = storeVisitorsService;
        }

        /// <summary>
        /// Returns the <see cref="StoreVisitorDto"/> list between a dates range.
        /// </summary>
        /// <returns>List of <see cref="StoreVisitorDto"/></returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public IActionResult GetByDateRange(DateTime? fromDate, DateTime? toDate, String? storeCode)
        {
            try
            {
                // Missing dates become a range from 1900-01-01 to 2100-01-01, so a call with no
                // query values asks for every record; storeCode is passed through as given,
                // including null.
                DateStoreListFilter filter = new DateStoreListFilter
                {
                    FromDate = fromDate ?? new DateTime(1900, 1, 1),//if null put a default from date
                    ToDate = toDate ?? new DateTime(2100, 1, 1),//if null put a default to date
                    SourceStoreCode = storeCode
                };
                // The service call is waited on synchronously because this action returns
                // IActionResult rather than a Task.
                var result = _storeVisitorsService.GetListAsync(filter).GetAwaiter().GetResult();
                return Ok(result);
            }
            catch (Exception ex)
            {
                // Any exception, whether from building the filter or from the service, becomes a
                // 400 whose body is only the exception message.
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Convert and save the raw data XML body for get the <see cref="StoreVisitor"/> and <see cref="StoreVisitorTimeSlot"/>.
        /// </summary>
        /// <returns>A <see cref="IActionResult"/> with the api result.</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<IActionResult> Post()
        {
            using (StreamReader reader = new StreamReader(Request.Body))
            {
                // The whole body is read as one string before processing, so the service receives
                // the complete XML document rather than a stream.
                string xmlRawData = await reader.ReadToEndAsync();

                await _storeVisitorsService.ConvertXMLToStoreVisitorTimeSlot(xmlRawData);

                return Ok("XML data successfully processed.");

            }
        }

    }

}
