/*
 * Serves colour records anonymously by delegating to ColorService. It supports lookup by external
 * id, the full list, and a single create-or-update post. In every action a null from the service
 * becomes 404, and any exception becomes 400 carrying just its message, so callers never get a
 * stack trace from these actions.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using static SydaBex.Services.ColorService;

namespace PrineTec.Controllers
{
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
        /// The route value is passed straight to the service as the external id. A segment that is
        /// not an integer fails model binding, and [ApiController] then answers 400 before this
        /// action runs.
        /// </summary>
        [HttpGet("{colorExternalId}")]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ColorDto>>> GetAsync(int colorExternalId)
        {
            try
            {
                ColorDto color = await _colorService.GetAsync(colorExternalId);

                if (color == null)
                {
                    return NotFound();
                }

                return Ok(color);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ColorDto>>> GetListAsync()
        {
            try
            {
                List<ColorDto> colors = await _colorService.GetListAsync();

                if (colors == null)
                {
                    return NotFound();
                }

                return Ok(colors);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// There is no binding attribute, so [ApiController] infers the request body as the source
        /// of the complex ColorDto parameter.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ColorDto>> CreateUpdateAsync(ColorDto color)
        {
            try
            {
                ColorDto colorDto = await _colorService.CreateUpdateAsync(color);

                // Unlike the buyer-plan post, this post maps a null result from the service to 404
                // instead of returning 200 with an empty body.
                if (colorDto == null)
                {
                    return NotFound();
                }

                return Ok(colorDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
