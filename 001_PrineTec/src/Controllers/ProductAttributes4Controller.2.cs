/*
 * Exposes product attribute 4 records over HTTP by passing each request to the injected
 * ProductAttribute4Service and turning its outcome into a status code. Every action follows the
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
    public class ProductAttributes4Controller : Controller
    {
        /// <summary>
        /// Set once by the constructor and used by every action; the controller never replaces it.
        /// </summary>
        private readonly ProductAttribute4Service _productAttribute4Service;
        public ProductAttributes4Controller(ProductAttribute4Service productAttribute4Service)
        {
            _productAttribute4Service = productAttribute4Service;
        }

        /// <summary>
        /// Get ProductAttribute4 by productAttribute4Id
        /// </summary>
        /// <param name="productAttribute4Id">Id of product attribute 4</param>
        /// <returns>product attribute 4</returns>
        [HttpGet("productAttribute4Id")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute4Dto>> GetAsync(string productAttribute4Id)
        {
            try
            {
                // The route segment is literal text rather than a {placeholder}, so with
                // ApiController the id is bound from the query string, as in
                // ?productAttribute4Id=abc.
                var productAttributeDto = await _productAttribute4Service.GetAsync(productAttribute4Id);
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
        /// Get all list of product attribute 4
        /// </summary>
        /// <returns>A list of product attribute 4</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<ProductAttribute4Dto>>> GetListAsync()
        {
            try
            {
                // Null is passed as the service argument, so the caller has no way to narrow the
                // list.
                var productAttributeDto = await _productAttribute4Service.GetListAsync(null);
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
        /// Create or update ProductAttribute4
        /// </summary>
        /// <param name="productAttributeDto">productAttribute4 to create or update</param>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute4Dto>> CreateUpdateAsync(ProductAttribute4Dto productAttributeDto)
        {
            try
            {
                // Create and update share this one call; a null result is reported as 404 rather
                // than as a failed save.
                var productAttribute4 = await _productAttribute4Service.CreateUpdateAsync(productAttributeDto);
                if (productAttribute4 == null)
                {
                    return NotFound();
                }
                return Ok(productAttribute4);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
