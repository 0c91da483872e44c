/*
 * Provides anonymous HTTP access to buyer plans and their products through BuyerPlanService. It
 * offers reads by id or by date range, and create-or-update posts for plans and for products under
 * a plan. Every action follows the same pattern: it awaits one service call, turns a null result
 * into 404 where it checks for one, and catches any exception to return 400 with only the
 * exception message.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class BuyerPlansController : Controller
    {
        private readonly BuyerPlanService _buyerPlanService;

        public BuyerPlansController(BuyerPlanService buyerPlanService)
        {
            _buyerPlanService = buyerPlanService;
        }

        [HttpGet("{buyerPlanId}")]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanDto>> GetAsync(int buyerPlanId)
        {
            // Any exception from the service ends up as 400 rather than 404, including one raised
            // for a record that does not exist. Only a null return gives 404.
            try
            {
                BuyerPlanDto buyerPlan = await _buyerPlanService.GetBuyerPlanAsync(buyerPlanId);

                if (buyerPlan == null)
                {
                    return NotFound();
                }

                return Ok(buyerPlan);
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
        public async Task<ActionResult<List<BuyerPlanDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // Uses the same open-ended defaults as the visitor filter: an absent bound becomes
                // the fixed far-past or far-future date. No store code is set, so that property
                // keeps the filter's default value.
                DateStoreListFilter filters = new DateStoreListFilter()
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1),
                };
                List<BuyerPlanDto> buyerPlans = await _buyerPlanService.GetListAsync(filters);

                // A null list gives 404, but an empty list is returned as 200 with an empty array.
                if (buyerPlans == null)
                {
                    return NotFound();
                }

                return Ok(buyerPlans);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet("{buyerPlanId}/products/{buyerPlanProductId}")]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanProductDto>> GetProductAsync(int buyerPlanId, int buyerPlanProductId)
        {
            try
            {
                BuyerPlanProductDto buyerPlan = await _buyerPlanService.GetBuyerPlanProductAsync(buyerPlanProductId);

                if (buyerPlan == null)
                {
                    return NotFound();
                }

                return Ok(buyerPlan);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanDto>> CreateUpdateBuyerPlanAsync([FromBody] BuyerPlanDto dto)
        {
            try
            {
                // The service decides whether a new plan is created or an existing one is updated.
                // The controller returns whatever DTO it gives back and does not check it for
                // null.
                BuyerPlanDto buyerPlanDto = await _buyerPlanService.CreateUpdateBuyerPlanAsync(dto);

                return Ok(buyerPlanDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpPost("{buyerPlanId}/products")]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanProductDto>> CreateUpdateBuyerPlanProductAsync(int buyerPlanId, [FromBody] BuyerPlanProductDto dto)
        {
            try
            {
                // The route id overwrites any BuyerPlanId in the body, so the product is always
                // tied to the plan named in the URL. A null body makes this assignment throw, and
                // the catch turns that into a 400.
                dto.BuyerPlanId = buyerPlanId;
                BuyerPlanProductDto buyerPlanProductDto = await _buyerPlanService.CreateUpdateProductAsync(dto);
                return Ok(buyerPlanProductDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
