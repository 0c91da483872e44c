/*
 * Exposes entrance goods records over HTTP by passing each request to the injected entrance goods
 * service and turning its answer into a response. Every action works the same way: a null service
 * result becomes 404, a value becomes 200, and any exception becomes 400 whose body is only the
 * exception message. Before calling the service, the list action builds a filter object from the
 * optional query dates and a store code.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using SydaBex.Services;
using SydaBex.Models;

namespace PrineTec.Controllers
{
    /// <summary>
    /// The [controller] token resolves to the class name without its suffix, so the base path is
    /// api/EntranceGoods.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class EntranceGoodsController : ControllerBase
    {
        private readonly EntranceGoodService _entranceGoodService;

        public EntranceGoodsController(EntranceGoodService entranceGoodService)
        {
            _entranceGoodService = entranceGoodService;
        }

        /// <summary>
        /// A value that cannot bind to a Guid fails model binding, and [ApiController] answers that
        /// with 400 before this method runs.
        /// </summary>
        [HttpGet("{entranceGoodsId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<EntranceGoodsDto>> GetAsync(Guid entranceGoodsId)
        {
            try
            {
                var result = await _entranceGoodService.GetAsync(entranceGoodsId);

                if (result == null)
                {
                    return NotFound();
                }

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// The literal segment takes precedence over the {entranceGoodsId} parameter route, so GET
        /// api/EntranceGoods/filter reaches this action and is never parsed as an id.
        /// </summary>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<EntranceGoodsDto>> GetListAsync(DateTime? fromDate, DateTime? toDate, string storeCode = null)
        {
            try
            {
                // Missing dates fall back to 1900-01-01 and 2100-01-01, so omitting both leaves
                // the range open in practice. Here storeCode fills DestinationStoreCode, whereas
                // the order filters use SourceStoreCode.
                var input = new SydaBex.Models.InterfaceModels.DateStoreListFilter
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1),
                    DestinationStoreCode = storeCode
                };

                var result = await _entranceGoodService.GetListAsync(input);

                if (result is null)
                {
                    return NotFound();
                }

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<EntranceGoodsDto>> CreateUpdateAsync([FromBody] EntranceGoodsDto entranceGoodDto)
        {
            try
            {
                var result = await _entranceGoodService.CreateUpdateAsync(entranceGoodDto);

                if (result == null)
                {
                    return NotFound();
                }

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
