/*
 * Exposes product attribute 3 records over HTTP by passing each request to the injected
 * ProductAttribute3Service and turning its outcome into a status code. Every action follows the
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
    public class ProductAttributes3Controller : Controller
    {
        /// <summary>
        /// Set once by the constructor and used by every action; the controller never replaces it.
        /// </summary>
        private readonly ProductAttribute3Service _productAttribute3Service;
        public ProductAttributes3Controller(ProductAttribute3Service productAttribute3Service)
        {
            _productAttribute3Service = productAttribute3Service;
        }

        /// <summary>
        /// Get ProductAttribute3 by productAttribute3Id
        /// </summary>
        /// <param name="productAttribute3Id">Id of product attribute 3</param>
        /// <returns>product attribute 3</returns>
        [HttpGet("productAttribute3Id")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute3Dto>> GetAsync(string productAttribute3Id)
        {
            try
            {
                // The route segment is literal text rather than a {placeholder}, so with
                // ApiController the id is bound from the query string, as in
                // ?productAttribute3Id=abc.
                var productAttributeDto = await _productAttribute3Service.GetAsync(productAttribute3Id);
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
        /// Get all list of product attribute 3
        /// </summary>
        /// <returns>A list of product attribute 3</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<ProductAttribute3Dto>>> GetListAsync()
        {
            try
            {
                // Null is passed as the service argument, so the caller has no way to narrow the
                // list.
                var productAttributeDto = await _productAttribute3Service.GetListAsync(null);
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
        /// Create or update ProductAttribute3
        /// </summary>
        /// <param name="productAttributeDto">productAttribute3 to create or update</param>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute3Dto>> CreateUpdateAsync(ProductAttribute3Dto productAttributeDto)
        {
            try
            {
                // Create and update share this one call; a null result is reported as 404 rather
                // than as a failed save.
                var productAttribute3 = await _productAttribute3Service.CreateUpdateAsync(productAttributeDto);
                if (productAttribute3 == null)
                {
                    return NotFound();
                }
                return Ok(productAttribute3);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
