/*
 * Handles products under api/Products: it fetches one by id, lists them within an optional date
 * window, creates or updates one from a CreateUpdateProductDto, and deletes one by id. Each action
 * delegates to ProductService and maps the outcome to HTTP. A null result becomes 404, success
 * becomes 200, and any exception becomes 400 whose body is just the exception message. The list
 * action is the only one that shapes its input before the call, filling absent dates with wide
 * fixed bounds so the service always receives a complete DateListFilter.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    /// <summary>
    /// Create New Update Product API
    /// 
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class ProductsController : ControllerBase
    {
        /// <summary>
        /// Injected per controller instance; every action uses it, and the controller holds no
        /// other state.
        /// </summary>
        private readonly ProductService _productService;

        public ProductsController(ProductService productService)
        {
            _productService = productService;
        }

        /// <summary>
        /// Retrieves a product based on the provided product Id.
        /// </summary>
        /// <param name="productId">The unique identifier of the product.</param>
        /// <returns>Returns the details of the product.</returns>
        [HttpGet("{productId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProductDto>> GetAsync(string productId)
        {
            try
            {
                // Attribute routing ranks the literal filter segment above the {productId}
                // parameter. So GET api/Products/filter reaches the list action, not this one with
                // an id of filter.
                var result = await _productService.GetAsync(productId);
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

        /// <summary>
        /// Retrieves a filtered list of products based on optional date range filters.
        /// </summary>
        /// <param name="fromDate">Optional start date for filtering products. Defaults to January 1, 1900 if not specified.</param>
        /// <param name="toDate">Optional end date for filtering products. Defaults to January 1, 2100 if not specified.</param>
        /// <returns>Returns a list of products matching the filter criteria.</returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProductDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // Each absent bound is replaced on its own. A request with only toDate gets a
                // filter from the 1900 lower bound up to that toDate, and one with neither spans
                // 1900 to 2100. Whether those ends are inclusive is up to the service.
                var filter = new DateListFilter
                {
                    FromDate = fromDate == null ? new DateTime(1900, 1, 1) : fromDate,
                    ToDate = toDate == null ? new DateTime(2100, 1, 1) : toDate
                };



                var result = await _productService.GetListAsync(filter);

                // Only null is checked, so an empty list still returns 200.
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

        /// <summary>
        /// Creates a new product or updates an existing one based on the provided product DTO.
        /// </summary>
        /// <param name="createUpdateProductDTO">The product data transfer object containing the product details.</param>
        /// <returns>Returns the product details after the creation or update operation.</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<CreateUpdateProductDto>> CreateUpdateAsync([FromBody] CreateUpdateProductDto createUpdateProductDTO)
        {
            try
            {
                // Whatever the service returns is sent as the 200 body; only a null return maps to
                // 404.
                var result = await _productService.CreateUpdateAsync(createUpdateProductDTO);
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

        /// <summary>
        /// Deletes a product based on the provided product Id.
        /// </summary>
        /// <param name="productId">The unique identifier of the product to be deleted.</param>
        /// <returns>Returns a success status if the product is deleted, otherwise returns a bad request with the error message.</returns>
        [HttpDelete]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> DeleteAsync(string productId)
        {
            try
            {
                // [HttpDelete] has no template, so productId is read from the query string, as in
                // DELETE api/Products?productId=X. The only sign of success is that the call
                // completes without an exception.
                await _productService.DeleteAsync(productId);
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

    }
}
