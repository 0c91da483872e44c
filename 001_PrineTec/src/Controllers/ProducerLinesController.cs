/*
 * Exposes producer lines under api/ProducerLines and passes reads and saves to
 * ProducerLineService. A line is addressed by a string external id rather than a numeric key. The
 * class derives from Controller rather than ControllerBase, but it only uses the API result
 * helpers, called through this. Every action turns a null service result into 404 and any
 * exception into 400 with the exception's message.
 */
using SydaBex.Models;
using SydaBex.Services;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class ProducerLinesController : Controller
    {
        private readonly ProducerLineService _producerLineService;

        public ProducerLinesController(ProducerLineService producerLineService)
        {
            _producerLineService = producerLineService;
        }

        /// <summary>
        /// The external id is taken from the single route segment as a raw string and passed to the
        /// service unchanged.
        /// </summary>
        [HttpGet("{producerLineExternalId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProducerLineDto>> GetAsync(string producerLineExternalId)
        {
            try
            {
                var res = await _producerLineService.GetAsync(producerLineExternalId);
                if (res == null)
                {
                    return this.NotFound();
                }
                return this.Ok(res);
            }
            catch (Exception ex)
            {
                return this.BadRequest(ex.Message);
            }
        }

        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProducerLineDto>>> GetListAsync()
        {
            try
            {
                // The list call takes no request input and passes null as the service's only
                // argument. A null list is reported as 404 rather than as an empty array.
                var res = await _producerLineService.GetListAsync(null);
                if (res == null)
                {
                    return this.NotFound();
                }
                return this.Ok(res);
            }
            catch (Exception ex)
            {
                return this.BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// No [FromBody] is written, but [ApiController] infers the request body as the source for
        /// this complex DTO parameter.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProducerLineDto>> CreateUpdateAsync(ProducerLineDto prodLine)
        {
            try
            {
                var res = await _producerLineService.CreateUpdateAsync(prodLine);
                // A null result from the save is treated as not found, so a 404 here means the
                // service returned nothing for the line it was given.
                if (res == null)
                {
                    return this.NotFound();
                }
                return this.Ok(res);
            }
            catch (Exception ex)
            {
                return this.BadRequest(ex.Message);
            }
        }

    }
}
