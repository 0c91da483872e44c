/*
 * Exposes product attribute 6 records over HTTP by passing each request to the injected
 * ProductAttribute6Service and turning its outcome into a status code. Every action follows the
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
    public class ProductAttributes6Controller : Controller
    {
        /// <summary>
        /// Set once by the constructor and used by every action; the controller never replaces it.
        /// </summary>
        private readonly ProductAttribute6Service _productAttribute6Service;
        public ProductAttributes6Controller(ProductAttribute6Service productAttribute6Service)
        {
            _productAttribute6Service = productAttribute6Service;
        }

        /// <summary>
        /// Get ProductAttribute6 by productAttribute6Id
        /// </summary>
        /// <param name="productAttribute6Id">Id of product attribute 6</param>
        /// <returns>product attribute 6</returns>
        [HttpGet("productAttribute6Id")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute6Dto>> GetAsync(string productAttribute6Id)
        {
            try
            {
                // The route segment is literal text rather than a {placeholder}, so with
                // ApiController the id is bound from the query string, as in
                // ?productAttribute6Id=abc.
                var productAttributeDto = await _productAttribute6Service.GetAsync(productAttribute6Id);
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
        /// Get all list of product attribute 6
        /// </summary>
        /// <returns>A list of product attribute 6</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<ProductAttribute6Dto>>> GetListAsync()
        {
            try
            {
                // Null is passed as the service argument, so the caller has no way to narrow the
                // list.
                var productAttributeDto = await _productAttribute6Service.GetListAsync(null);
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
        /// Create or update ProductAttribute6
        /// </summary>
        /// <param name="productAttributeDto">productAttribute6 to create or update</param>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<ProductAttribute6Dto>> CreateUpdateAsync(ProductAttribute6Dto productAttributeDto)
        {
            try
            {
                // Create and update share this one call; a null result is reported as 404 rather
                // than as a failed save.
                var productAttribute6 = await _productAttribute6Service.CreateUpdateAsync(productAttributeDto);
                if (productAttribute6 == null)
                {
                    return NotFound();
                }
                return Ok(productAttribute6);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
