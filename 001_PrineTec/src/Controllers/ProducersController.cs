/*
 * Handles producers under api/Producers, keyed by an integer id, by forwarding each request to the
 * injected ProducerService. Unlike the neighbouring controllers it has no [AllowAnonymous], so
 * whatever authorization the application applies by default also covers it. Null service results
 * become 404, and exceptions become 400 carrying the message.
 */
using SydaBex.Models;
using SydaBex.Services;

using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ProducersController : ControllerBase
    {
        private readonly ProducerService _producerService;

        public ProducersController(ProducerService producerService)
        {
            _producerService = producerService;
        }

        /// <summary>
        /// A producerId that is not an integer fails binding, and [ApiController] answers it with
        /// 400 before this body runs.
        /// </summary>
        [HttpGet("{producerId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProducerDto>> GetAsync(int producerId)
        {
            try
            {
                var res = await _producerService.GetAsync(producerId);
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

        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProducerDto>>> GetListAsync()
        {
            try
            {
                // Null is the only argument given to the service's list call. A null list is
                // reported as 404 rather than as an empty one.
                var res = await _producerService.GetListAsync(null);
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


        /// <summary>
        /// The action is named CreateOrUpdateAsync but calls the service's CreateUpdateAsync.
        /// Routing does not depend on the action name, because a POST to the controller route
        /// selects this action.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProducerDto>> CreateOrUpdateAsync([FromBody] ProducerDto producerDto)
        {
            try
            {
                var res = await _producerService.CreateUpdateAsync(producerDto);
                // A null result from the save becomes 404, the same rule that GetAsync applies to
                // lookups.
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
    }
}
