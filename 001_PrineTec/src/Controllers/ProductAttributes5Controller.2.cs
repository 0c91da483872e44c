/*
 * Exposes product attribute 5 records over HTTP by passing each request to the injected
 * ProductAttribute5Service and turning its outcome into a status code. Every action follows the
 * same shape: await the service, answer 404 when it yields null, 200 with the value otherwise, and
 * 400 with the exception message when anything throws. The class keeps no state beyond the service
 * reference, and AllowAnonymous lets callers reach these endpoints without authentication.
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
    public class ProductAttributes5Controller : Controller
    {
        /// <summary>
        /// Set once by the constructor and used by every action; the controller never replaces it.
        /// </summary>
        private readonly ProductAttribute5Service _productAttribute5Service;
        public ProductAttributes5Controller(ProductAttribute5Service productAttribute5Service)
        {
            _productAttribute5Service = productAttribute5Service;
        }

        /// <summary>
        /// Get ProductAttribute5 by productAttribute5Id
        /// </summary>
        /// <param name="productAttribute5Id">Id of product attribute 5</param>
        /// <returns>product attribute 5</returns>
        [HttpGet("productAttribute5Id")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute5Dto>> GetAsync(string productAttribute5Id)
        {
            try
            {
                // The route segment is literal text rather than a {placeholder}, so with
                // ApiController the id is bound from the query string, as in
                // ?productAttribute5Id=abc.
                var productAttributeDto = await _productAttribute5Service.GetAsync(productAttribute5Id);
                if (productAttributeDto == null)
                {
                    return NotFound();
                }
                return Ok(productAttributeDto);
            }
            catch (Exception ex)
            {
                // Any exception, including one raised inside the service, becomes a 400 whose body
                // is only the exception message.
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Get all list of product attribute 5
        /// </summary>
        /// <returns>A list of product attribute 5</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<ProductAttribute5Dto>>> GetListAsync()
        {
            try
            {
                // Null is passed as the service argument, so the caller has no way to narrow the
                // list.
                var productAttributeDto = await _productAttribute5Service.GetListAsync(null);
                if (productAttributeDto == null)
                {
                    return NotFound();
                }
                return Ok(productAttributeDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or update ProductAttribute5
        /// </summary>
        /// <param name="productAttributeDto">productAttribute5 to create or update</param>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute5Dto>> CreateUpdateAsync(ProductAttribute5Dto productAttributeDto)
        {
            try
            {
                // Create and update share this one call; a null result is reported as 404 rather
                // than as a failed save.
                var productAttribute5 = await _productAttribute5Service.CreateUpdateAsync(productAttributeDto);
                if (productAttribute5 == null)
                {
                    return NotFound();
                }
                return Ok(productAttribute5);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
