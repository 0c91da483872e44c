/*
 * Exposes buyer plan products over HTTP without requiring authentication, passing each request
 * straight to the injected BuyerPlanService and turning its outcome into a status code. A null
 * result becomes 404, any thrown exception becomes 400 carrying the exception message, and
 * anything else is returned with 200.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SydaBex.Models;
using SydaBex.Services;
using SydaBex.Utils;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class BuyerPlanProductsController : Controller
    {
        private readonly BuyerPlanService _buyerPlanService;

        public BuyerPlanProductsController(BuyerPlanService buyerPlanService)
        {
            _buyerPlanService = buyerPlanService;
        }

        [HttpGet("{buyerPlanProductId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanProductDto>> GetAsync(int buyerPlanProductId)
        {
            try
            {
                BuyerPlanProductDto? dto = await _buyerPlanService.GetBuyerPlanProductAsync(buyerPlanProductId);

                // Only a null DTO counts as missing; an exception raised for the id falls into the
                // catch below and becomes 400 instead.
                return dto is null ? NotFound() : Ok(dto);
            }
            catch (Exception ex)
            {
                // The exception message text itself is sent to the caller as the 400 body.
                return BadRequest(ex.Message);
            }
        }

        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<BuyerPlanProductDto>>> GetListAsync([FromQuery] int? buyerPlanId = null)
        {
            try
            {
                // A missing buyerPlanId is forwarded as null; an empty list is not null, so it
                // still returns 200 rather than 404.
                List<BuyerPlanProductDto>? dtoList = await _buyerPlanService.GetListAsync(buyerPlanId);

                return dtoList is null ? NotFound() : Ok(dtoList);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanProductDto>> ImportAsync([FromBody] BuyerPlanProductDto dto)
        {
            try
            {
                // The body goes to the service unchanged, and whatever the service returns is
                // echoed back with 200.
                BuyerPlanProductDto result = await _buyerPlanService.CreateUpdateProductAsync(dto);

                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
