/*
 * Exposes entrance goods over HTTP through the injected EntranceGoodService: fetching one by Guid,
 * listing by date range and store, and creating or updating a single record. Each action maps a
 * null service result to 404, a value to 200, and an exception to 400 with the exception message
 * as the body. Unlike the delivery list, the list action accepts only one store code and places it
 * in the destination slot of the shared DateStoreListFilter.
 */
using ZalleVel.Model;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class EntranceGoodsController : ControllerBase
    {
        /// <summary>
        /// The constructor sets this service once, and all three actions delegate to it.
        /// </summary>
        private readonly EntranceGoodService _entranceGoodService;

        public EntranceGoodsController(EntranceGoodService entranceGoodService)
        {
            _entranceGoodService = entranceGoodService;
        }

        /// <summary>
        /// Returns an EntranceGoodDto based on id
        /// </summary>
        /// <returns></returns>
        [HttpGet("{entranceGoodsId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<EntranceGoodsDto>> GetAsync(Guid entranceGoodsId)
        {
            try
            {
                // The Guid comes from the route; a record that cannot be found comes back as null
                // and becomes 404.
                var entranceGoodDto = await _entranceGoodService.GetAsync(entranceGoodsId);
                if (entranceGoodDto == null)
                {
                    return NotFound();
                }
                return Ok(entranceGoodDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Returns list of entranceGoods with optional filters
        /// </summary>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]

        public async Task<ActionResult<EntranceGoodsDto>> GetListAsync(DateTime? fromDate, DateTime? toDate, string? storeCode = null)
        {
            try
            {
                // Missing dates become fixed far-past and far-future bounds, so leaving out both
                // lists every date. storeCode fills only DestinationStoreCode and SourceStoreCode
                // stays unset, so only the destination side of the filter is constrained, and a
                // null storeCode leaves both sides open.
                var filter = new DateStoreListFilter()
                {
                    FromDate = fromDate.HasValue ? fromDate : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate : new DateTime(2100, 1, 1),
                    DestinationStoreCode = storeCode
                };
                var entranceGoodsDtos = await _entranceGoodService.GetListAsync(filter);
                if (entranceGoodsDtos == null)
                {
                    return NotFound();
                }
                return Ok(entranceGoodsDtos);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

        /// <summary>
        /// Create or Update EntranceGood
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<EntranceGoodsDto>> CreateUpdateAsync([FromBody] EntranceGoodsDto entranceGoodDto)
        {
            try
            {
                // The DTO from the body goes to the service, which chooses between insert and
                // update; a null result is reported as 404, and any exception thrown during the
                // save becomes 400.
                var resultGood = await _entranceGoodService.CreateUpdateAsync(entranceGoodDto);
                if (resultGood == null) { return NotFound(); };
                return Ok(resultGood);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }

}
