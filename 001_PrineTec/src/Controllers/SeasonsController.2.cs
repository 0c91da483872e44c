/*
 * Serves seasons under api/Seasons through SeasonService with three actions: get by id, list all,
 * and create or update. A null result maps to 404, any other result to 200, and an exception to
 * 400 with the exception message as a plain string body. The service owns all lookup, filtering
 * and persistence, and the controller only turns outcomes into responses.
 */
using DevExpress.Xpo;
using CyreFen;
using ZalleVel;
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class SeasonsController : Controller
    {
        /// <summary>
        /// Set once by the constructor from dependency injection and shared by all three actions.
        /// </summary>
        private readonly SeasonService _seasonService;

        public SeasonsController(SeasonService seasonService)
        {
            _seasonService = seasonService;
        }

        // <summary>
        // Retrieves a season based on the provided season ID.
        // </summary>
        // <param name="seasonId">The unique identifier for the season.</param>
        // <returns>An ActionResult containing the season if found; otherwise, a NotFound response.</returns>
        [HttpGet("{seasonId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<SeasonDto>>> GetAsync(string seasonId)
        {
            try
            {
                // The seasonId route segment reaches the service as an unparsed string.
                var result = await _seasonService.GetAsync(seasonId);
                if (result == null)
                {
                    return NotFound();
                }
                return Ok(result);
            }
            catch (Exception ex)
            {
                // Only ex.Message is returned; the stack trace and any inner exceptions are not
                // sent to the client.
                return BadRequest(ex.Message);
            }
        }


        /// <summary>
        /// Retrieves a list of all available seasons.
        /// </summary>
        /// <returns>An ActionResult containing a list of seasons if found; otherwise, a NotFound response.</returns>
        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<SeasonDto>>> GetListAsync()
        {
            try
            {

                // A null filter is handed over, so the seasons returned depend on how the service
                // treats null.
                var result = await _seasonService.GetListAsync(null);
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
        /// Creates a new season or updates an existing season based on the provided season details.
        /// </summary>
        /// <param name="season">The season object containing the details to be created or updated.</param>
        /// <returns>An ActionResult containing the season object if successful; otherwise, a NotFound response.</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SeasonDto>> CreateUpdateAsync(SeasonDto season)
        {
            try
            {
                // [ApiController] binds the season from the JSON body by inference; the service
                // decides whether this counts as a create or an update.
                var result = await _seasonService.CreateUpdateAsync(season);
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
