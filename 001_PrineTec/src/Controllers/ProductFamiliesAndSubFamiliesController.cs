/*
 * Reads product families and creates or updates families and subfamilies through a single
 * ProductFamilyAndSubFamilyService. Lookups use the family code taken from the URL path, the list
 * call passes no filter, and each write action forwards its posted DTO to its own service method.
 * Every action maps null to 404, a value to 200 and an exception to 400 with its message, and
 * AllowAnonymous opens all of them without authentication.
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
    public class ProductFamiliesAndSubFamiliesController : Controller
    {
        private readonly ProductFamilyAndSubFamilyService _productFamilyAndSubFamilyService;
        public ProductFamiliesAndSubFamiliesController(ProductFamilyAndSubFamilyService productFamilyAndSubFamilyService)
        {
            _productFamilyAndSubFamilyService = productFamilyAndSubFamilyService;
        }

        /// <summary>
        /// Get ProductFamily by productFamilyCode
        /// </summary>
        /// <param name="productFamilyCode">productFamilyCode of product family</param>
        /// <returns>product family</returns>
        [HttpGet("{productFamilyCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductFamilyDto>> GetAsync(string productFamilyCode)
        {
            try
            {
                // Here the code is a real route placeholder, so a request such as
                // api/ProductFamiliesAndSubFamilies/ABC binds productFamilyCode to ABC.
                var productFamilyDto = await _productFamilyAndSubFamilyService.GetAsync(productFamilyCode);
                if (productFamilyDto == null)
                {
                    return NotFound();
                }
                return Ok(productFamilyDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Get all list of product family
        /// </summary>
        /// <returns>A list of product family</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductFamilyDto>> GetListAsync()
        {
            try
            {
                // Null is passed as the service argument, so the caller has no way to narrow the
                // list.
                var productFamilyDto = await _productFamilyAndSubFamilyService.GetListAsync(null);
                if (productFamilyDto == null)
                {
                    return NotFound();
                }
                return Ok(productFamilyDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or update ProductFamily
        /// </summary>
        /// <param name="productFamilyDto">product family to create or update</param>
        [HttpPost("/PostFamily")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductFamilyDto>> CreateUpdateFamilyAsync(ProductFamilyDto productFamilyDto)
        {
            try
            {
                // The leading slash in the route template makes this action answer at /PostFamily
                // from the site root, outside the controller's api prefix.
                var productFamily = await _productFamilyAndSubFamilyService.CreateUpdateFamilyAsync(productFamilyDto);
                if (productFamily == null)
                {
                    return NotFound();
                }
                return Ok(productFamily);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }


        /// <summary>
        /// Create or update ProductSubFamily
        /// </summary>
        /// <param name="productSubfamilyDto">product Sub family to create or update</param>
        [HttpPost("/PostSubfamily")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductSubfamilyDto>> CreateUpdateSubfamilyAsync(ProductSubfamilyDto productSubfamilyDto)
        {
            try
            {
                // Subfamilies have their own service method and, by the same leading-slash rule,
                // their own root-level path /PostSubfamily.
                var productSubfamily = await _productFamilyAndSubFamilyService.CreateUpdateSubfamilyAsync(productSubfamilyDto);
                if (productSubfamily == null)
                {
                    // A null from the service is reported as 404, the same answer a family lookup
                    // gives when nothing is found.
                    return NotFound();
                }
                return Ok(productSubfamily);
            }
            catch (Exception ex)
            {
                // Exceptions come back as 400 with only the message, so callers never receive a
                // stack trace.
                return BadRequest(ex.Message);
            }
        }
    }
}
