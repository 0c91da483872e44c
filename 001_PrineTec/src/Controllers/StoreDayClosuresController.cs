/*
 * Serves store day closures by Guid id, or by date range with an optional store, forwarding to
 * StoreDayClosureService. A null result maps to 404, and any exception maps to 400 with its
 * message.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class StoreDayClosuresController : ControllerBase
    {
        private readonly StoreDayClosureService _storeDayClosures;

        public StoreDayClosuresController(StoreDayClosureService storeDayClosures)
        {
            _storeDayClosures = storeDayClosures;
        }

        /// <summary>
        /// The id binds as a Guid, so a value that cannot be parsed fails model binding and
        /// [ApiController] answers 400 before this method runs. The literal filter route below
        /// outranks this parameter route.
        /// </summary>
        [HttpGet("{storeDayClosureId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<StoreDayClosureDto>> GetAsync(Guid storeDayClosureId)
        {

            try
            {
                var list = await _storeDayClosures.GetAsync(storeDayClosureId);
                if (list == null)
                {
                    return NotFound();
                }
                return Ok(list);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<StoreDayClosureDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate, string? storeCode=null)
        {
            try
            {
                // A missing date is replaced with a fixed early or late bound, so the filter is
                // always bounded at both ends. The store code, which is null when omitted, goes
                // into SourceStoreCode, unlike the stock filter, which uses DestinationStoreCode.
                DateStoreListFilter filter = new DateStoreListFilter()
                {
                    FromDate = fromDate == null ? new DateTime(1900,1,1) : fromDate,
                    ToDate = toDate == null ? new DateTime(2100, 1, 1) : toDate,
                    SourceStoreCode = storeCode
                };
                var list = await _storeDayClosures.GetListAsync(filter);
                if (list == null)
                {
                    return NotFound();
                }
                return Ok(list);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

    }
}
