/*
 * Serves anonymous endpoints under api/Colors that read colors by external id, list them all, and
 * create or update one, each through a single call to the injected ColorService. A null service
 * result becomes 404 and any exception becomes 400 carrying the exception message. Otherwise the
 * service's value is returned as 200.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    /// <summary>
    /// Class with functions for <see cref="ColorDto"/> data.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class ColorsController : Controller
    {
        private readonly ColorService _colorService;
        public ColorsController(ColorService colorService)
        {
            _colorService = colorService;
        }

        /// <summary>
        /// Gets the <see cref="List<ColorDto>"/> with specified external id.
        /// </summary>
        /// <returns>A <see cref="List<ColorDto>"/>.</returns>
        [HttpGet("{colorExternalId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ColorDto>>> GetAsync(int colorExternalId)
        {
            try
            {
                // The route segment has to parse as an int; if it doesn't, [ApiController] answers
                // with 400 before this action runs.
                var item = await _colorService.GetAsync(colorExternalId);
                if (item == null)
                {
                    return NotFound();
                }

                return Ok(item);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Gets the <see cref="List<ColorDto>"/>.
        /// </summary>
        /// <returns>List of <see cref="ColorDto>"/>.</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ColorDto>>> GetListAsync()
        {
            try
            {
                // The action takes no query parameters and passes null as the service's only
                // argument, so every caller makes the same request.
                var list = await _colorService.GetListAsync(null);
                // Only a null result gives 404; an empty list still returns 200.
                if (list == null)
                {
                    return NotFound();
                }

                return Ok(list);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Creates or updates the color details based on the given <see cref="ColorDto"/>.
        /// </summary>
        /// <returns>A <see cref="ActionResult<ColorDto>"/> with the api result.</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ColorDto>> CreateUpdateAsync(ColorDto color)
        {
            try
            {
                // color binds from the JSON request body, because [ApiController] infers body
                // binding for complex parameters, and an invalid model is answered with 400 before
                // this runs.
                var item = await _colorService.CreateUpdateAsync(color);

                // Here, unlike the buyer plan create actions, a null result from CreateUpdateAsync
                // is reported as 404.
                if (item == null)
                {
                    return NotFound();
                }

                return Ok(item);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
