/*
 * Exposes units of measure to anonymous callers through UnitOfMeasureService: lookup by string id,
 * a full list and create-or-update. Reads that come back null from the service answer 404. The
 * write returns the service result with 200 directly. Any exception thrown by a service call
 * becomes a 400 with the exception message as its body.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class UnitsOfMeasureController : Controller
    {
        private readonly UnitOfMeasureService _unitOfMeasureService;

        /// <summary>
        /// UnitOfMeasureService is injected and held in a readonly field for the lifetime of the
        /// controller instance.
        /// </summary>
        public UnitsOfMeasureController(UnitOfMeasureService unitOfMeasureService)
        {
            _unitOfMeasureService = unitOfMeasureService;
        }

        /// <summary>
        /// Select UOM by ID
        /// </summary>
        /// <param name="unitOfMeasureId">Unit of measure ID</param>
        /// <returns>Unit of measure</returns>
        [HttpGet("{unitOfMeasureId}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<UnitOfMeasureDto>> GetAsync(string unitOfMeasureId)
        {
            try
            {
                // The id is a string route segment, so values need not be numeric. A null result
                // from the service becomes 404.
                UnitOfMeasureDto uom = await _unitOfMeasureService.GetAsync(unitOfMeasureId);
                if (uom == null)
                {
                    return NotFound();
                }
                return Ok(uom);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Select UOM list
        /// </summary>
        /// <returns>UOM list</returns>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<UnitOfMeasureDto>>> GetListAsync()
        {
            try
            {
                // null is passed as the service argument. A null list becomes 404, while an empty
                // one is returned with 200.
                List<UnitOfMeasureDto> uomList = await _unitOfMeasureService.GetListAsync(null);
                if (uomList == null)
                {
                    return NotFound();
                }
                return Ok(uomList);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or update UOM
        /// </summary>
        /// <param name="uom">UOM</param>
        /// <returns>UOM</returns>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<UnitOfMeasureDto>> CreateUpdateAsync(UnitOfMeasureDto uom)
        {
            try
            {
                // The uom parameter has no FromBody attribute, but ApiController binds complex
                // parameters from the request body by default, so it is read from the posted body.
                UnitOfMeasureDto unitOfMeasureDto = await _unitOfMeasureService.CreateUpdateAsync(uom);
                // No null check follows, so a null result from the service goes out as 200.
                return Ok(unitOfMeasureDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
