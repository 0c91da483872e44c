/*
 * Exposes visitor-count data over HTTP without authentication. A GET action reads time-slot
 * records for a date range and an optional store code, and a POST action hands a raw XML body to
 * StoreVisitorsService for conversion into stored time slots. Both actions delegate all their work
 * to the single injected service instance.
 */
using SydaBex;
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
    public class BrickstreamVisitorsController : ControllerBase
    {
        private readonly StoreVisitorsService _storeVisitorsService;
        public BrickstreamVisitorsController(StoreVisitorsService storeVisitorsService)
        {
            _storeVisitorsService = storeVisitorsService;
        }

        [HttpGet("filter")]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public IActionResult GetByDateRange(DateTime? fromDate, DateTime? toDate, string storeCode)
        {
            try
            {
                // Missing bounds are replaced by fixed far-past and far-future dates, so leaving
                // out either parameter leaves that side of the range open. storeCode is passed
                // through as given, including null.
                DateStoreListFilter filter = new DateStoreListFilter()
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode
                };
                // GetAwaiter().GetResult() waits synchronously and rethrows the service's original
                // exception rather than an AggregateException, so that exception's own message
                // reaches the 400 response below.
                var storeVisitorsdto = _storeVisitorsService.GetListAsync(filter).GetAwaiter().GetResult();
                return Ok(storeVisitorsdto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<IActionResult> Post()
        {
            // The body is read whole as text and is not parsed here. This action has no catch, so
            // any failure while reading or converting escapes the action instead of becoming a
            // 400.
            using (StreamReader reader = new StreamReader(Request.Body))
            {
                string xml = await reader.ReadToEndAsync();
                await _storeVisitorsService.ConvertXMLToStoreVisitorTimeSlot(xml);
                return Ok("XML data successfully processed.");
            }
        }

    }
}
