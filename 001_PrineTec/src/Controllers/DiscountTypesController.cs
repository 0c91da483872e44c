/*
 * Serves discount types read-only at api/DiscountTypes through the injected DiscountTypeService,
 * with one lookup by id and one list of all types. It has no AllowAnonymous attribute, so it falls
 * under whatever authorization the application applies by default. Both actions map a null result
 * to 404, a value to 200 and any exception to 400 with its message.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DiscountTypesController : ControllerBase
    {
        private readonly DiscountTypeService _discountTypeService;

        public DiscountTypesController(DiscountTypeService discountTypeService)
        {
            _discountTypeService = discountTypeService;
        }

        [HttpGet("{discountTypeId}")]

        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<DiscountTypeDto>>> GetAsync
                        (
                            string discountTypeId
                        )
        {
            try
            {
                // The id is a plain string, not a Guid, and is passed to the service unchanged.
                var discountTypeDto = await _discountTypeService.GetAsync(discountTypeId);
                if (discountTypeDto == null)
                {
                    return NotFound();
                }


                return discountTypeDto != null ? Ok(discountTypeDto) : NotFound();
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
        public async Task<ActionResult<List<DiscountTypeDto>>> GetListAsync
                        (
                        )
        {
            try
            {
                // No filter or paging is applied here; the request takes no parameters.
                var result = await _discountTypeService.GetListAsync();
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
