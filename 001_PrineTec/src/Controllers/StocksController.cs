/*
 * Answers stock queries by barcode, optionally narrowed to a store, and by date range, building
 * the argument StockService expects and returning its result. A null result from a barcode lookup
 * is reported as 404 with a message naming the barcode. The date-range lists are returned as they
 * come, and any exception becomes 400 with its message.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class StocksController : ControllerBase
    {


        private readonly StockService _stockService;

        public StocksController(StockService stockService)
        {
            _stockService = stockService;
        }

        /// <summary>
        /// GET api/Stocks/{barcode} gives the service a (barcode, storeCode) tuple, and the null
        /// store code is what sets this lookup apart from the store-specific one below.
        /// </summary>
        [HttpGet("{barcode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> GetAsync(string barcode)
        {

            try
            {

                var items = await _stockService.GetAsync((barcode, null));
                if (items == null)
                {
                    return NotFound("No stock information found for barcode: " + barcode);
                }

                return Ok(items);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }


        /// <summary>
        /// GET api/Stocks/{barcode}/{storeCode} passes both values in the tuple, but its 404
        /// message names only the barcode and not the store.
        /// </summary>
        [HttpGet("{barcode}/{storeCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> GetAsync(string barcode, string storeCode)
        {

            try
            {

                var items = await _stockService.GetAsync((barcode, storeCode));
                if (items == null)
                {
                    return NotFound("No stock information found for barcode: " + barcode);
                }

                return Ok(items);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        /// <summary>
        /// The literal segment filter outranks the {barcode} parameter, so GET api/Stocks/filter
        /// lands here rather than looking up a barcode named filter. A missing date is replaced
        /// with a fixed early or late bound, so a call with neither date asks for the whole span.
        /// </summary>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> GetlistAsync(DateTime? fromDate, DateTime? toDate)
        {

            try
            {
                DateStoreListFilter filter = new DateStoreListFilter()
                {
                    FromDate = fromDate == null ? new DateTime(1900, 1, 1) : fromDate,
                    ToDate = toDate == null ? new DateTime(2100, 1, 1) : toDate
                };

               var items = await _stockService.GetListAsync(filter);
               return Ok(items);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        /// <summary>
        /// Here both dates are non-nullable and get no fallback bounds, and the store code fills
        /// DestinationStoreCode of the filter.
        /// </summary>
        [HttpGet("filter/{storeCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> GetlistAsync(DateTime fromDate, DateTime toDate, string storeCode)
        {

            try
            {
                DateStoreListFilter filter = new DateStoreListFilter()
                {
                    FromDate = fromDate,
                    ToDate = toDate,
                    DestinationStoreCode = storeCode
                };
                var items = await _stockService.GetListAsync(filter);
                return Ok(items);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

    }
}
