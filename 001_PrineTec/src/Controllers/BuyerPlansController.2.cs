/*
 * Serves anonymous REST endpoints under api/BuyerPlans for buyer plans and the products inside
 * them, and sends every read and write to the injected BuyerPlanService. Read actions turn a null
 * service result into 404 and any exception into 400 carrying only the message. Write actions
 * return whatever the service hands back. Products are addressed under their parent plan's route,
 * and the product create route copies that plan id into the posted product before saving.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    /// <summary>
    /// Class with functions for <see cref="BuyerPlanDto"/> and <see cref="BuyerPlanProductDto"/>.
    /// </summary>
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

        /// <summary>
        /// Gets the <see cref="BuyerPlanDto"/> with specified id.
        /// </summary>
        /// <returns>An <see cref="BuyerPlanDto"/>.</returns>
        [HttpGet("{buyerPlanId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanDto>> GetAsync(int buyerPlanId)
        {
            try
            {
                // A missing plan has to come back as null rather than as an exception, because
                // only null is turned into 404 below.
                var item = await _buyerPlanService.GetBuyerPlanAsync(buyerPlanId);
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
        /// Gets the <see cref="BuyerPlanDto"/> list.
        /// </summary>
        /// <returns>List of <see cref="BuyerPlanDto"/>.</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<BuyerPlanDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // Only the date bounds are set, so SourceStoreCode keeps its default and the list
                // is not narrowed by store; absent dates fall back to 1900-01-01 and 2100-01-01.
                var filter = new DateStoreListFilter
                {
                    FromDate = fromDate ?? new DateTime(1900, 1, 1),//if null put a default from date
                    ToDate = toDate ?? new DateTime(2100, 1, 1)//if null put a default to date
                   
                }; 
                var list = await _buyerPlanService.GetListAsync(filter);
                // Only a null list gives 404; an empty list is still returned as 200 with an empty
                // array.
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
        /// Gets the <see cref="BuyerPlanProductDto"/> with specified buyer plan id and buyer plan product id.
        /// </summary>
        /// <returns>An <see cref="BuyerPlanProductDto"/>.</returns>
        [HttpGet("{buyerPlanId}/products/{buyerPlanProductId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanProductDto>> GetProductAsync(int buyerPlanId, int buyerPlanProductId)
        {
            try
            {
                var item = await _buyerPlanService.GetBuyerPlanProductAsync(buyerPlanProductId);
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
        /// Creates or updates the given <see cref="BuyerPlanDto"/>.
        /// </summary>
        /// <returns>A <see cref="ActionResult<BuyerPlanDto>"/> with the api result.</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanDto>> CreateUpdateBuyerPlanAsync([FromBody] BuyerPlanDto dto)
        {
            try
            {
                // The service chooses between create and update, and its result is returned as it
                // is, with no null check.
                var item = await _buyerPlanService.CreateUpdateBuyerPlanAsync(dto);

                return Ok(item);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Creates or updates the given <see cref="BuyerPlanProductDto"/>.
        /// </summary>
        /// <returns>A <see cref="ActionResult<BuyerPlanProductDto>"/> with the api result.</returns>
        [HttpPost("{buyerPlanId}/products")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<BuyerPlanProductDto>> CreateUpdateBuyerPlanProductAsync(int buyerPlanId, [FromBody] BuyerPlanProductDto dto)
        {
            // buyerPlanId binds from the URL segment and dto from the JSON body, and
            // [ApiController] answers a failed model validation with an automatic 400 before this
            // block runs.
            try
            {
                // The plan id from the route overwrites any BuyerPlanId in the posted body, so the
                // product is always saved under the plan named in the URL.
                dto.BuyerPlanId = buyerPlanId;
                var item = await _buyerPlanService.CreateUpdateProductAsync( dto);

                return Ok(item);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }

}
