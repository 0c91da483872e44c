/*
 * Publishes ProductAttribute0 records, keyed by string ids, under api/ProductAttributes0 through
 * ProductAttribute0Service. Like ProducerLinesController, it derives from Controller and calls the
 * result helpers through this. Null from the service becomes 404, and any exception becomes 400
 * carrying the message.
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
    public class ProductAttributes0Controller : Controller
    {
        private readonly ProductAttribute0Service _productAttribute0Service;

        public ProductAttributes0Controller(ProductAttribute0Service productAttribute0Service)
        {
            _productAttribute0Service = productAttribute0Service;
        }

        /// <summary>
        /// The template text has no braces, so it matches the literal path
        /// api/ProductAttributes0/productAttribute0Id. The id argument is therefore bound from the
        /// query string, as in .../productAttribute0Id?productAttribute0Id=A1.
        /// </summary>
        [HttpGet("productAttribute0Id")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProductAttribute0Dto>> GetAsync(string productAttribute0Id)
        {
            try
            {
                var res = await _productAttribute0Service.GetAsync(productAttribute0Id);
                if (res == null)
                {
                    return this.NotFound();
                }
                return this.Ok(res);
            }
            catch (Exception ex)
            {
                return this.BadRequest(ex.Message);
            }
        }

        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProductAttribute0Dto>>> GetListAsync()
        {
            try
            {
                // The list call passes null as its single argument and answers a null list with
                // 404 instead of an empty array.
                var res = await _productAttribute0Service.GetListAsync(null);
                if (res == null)
                {
                    return this.NotFound();
                }
                return this.Ok(res);
            }
            catch (Exception ex)
            {
                return this.BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// No [FromBody] is written, but [ApiController] inference reads this complex DTO from the
        /// request body.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProductAttribute0Dto>> CreateUpdateAsync(ProductAttribute0Dto productAttributeDto)
        {
            try
            {
                var res = await _productAttribute0Service.CreateUpdateAsync(productAttributeDto);
                // A null result from create-or-update is reported as 404. A thrown exception
                // becomes 400 below.
                if (res == null)
                {
                    return this.NotFound();
                }
                return this.Ok(res);
            }
            catch (Exception ex)
            {
                return this.BadRequest(ex.Message);
            }
        }

    }
}
