/*
 * Serves product-attribute-3 data through three anonymous endpoints that delegate to
 * ProductAttribute3Service and convert its result into an HTTP response. Reading one item, reading
 * all items and saving an item share one shape: await the service, return 404 on null, 200 with
 * the object otherwise, and 400 with the exception message if the call throws. Nothing is kept
 * between requests except the injected service reference.
 */
using System;
using System.Threading.Tasks;
using SydaBex.Models.InterfaceModels;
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
		private readonly ProductAttribute3Service _productAttribute3Service;

		public ProductAttributes3Controller(ProductAttribute3Service productAttribute3Service)
		{
			_productAttribute3Service = productAttribute3Service;
		}

		/// <summary>
		/// The route appends the fixed text productAttribute3Id to the path; the parameter of the
		/// same name is filled from the query string, not from that segment.
		/// </summary>
		[HttpGet("productAttribute3Id")]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute3Dto>> GetAsync(string productAttribute3Id)
        {
            try
            {
                var productGroup = await _productAttribute3Service.GetAsync(productAttribute3Id);

                if (productGroup == null)
                {
                    return NotFound();
                }

                return Ok(productGroup);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
		
		[HttpGet]
		[ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<System.Collections.Generic.List<SydaBex.Models.ProductAttribute3Dto>>> GetListAsync()
        {
            try
            {
                // The action takes no input, so null is always passed and the request cannot
                // narrow the list.
                var productGroups = await _productAttribute3Service.GetListAsync(null);

                if (productGroups == null)
                {
                    return NotFound();
                }

                return Ok(productGroups);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
		
		[HttpPost]
		[ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SydaBex.Models.ProductAttribute3Dto>> CreateUpdateAsync(SydaBex.Models.ProductAttribute3Dto productAttributeDto)
        {
            try
            {
                var productGroup = await _productAttribute3Service.CreateUpdateAsync(productAttributeDto);

                if (productGroup == null)
                {
                    return NotFound();
                }

                return Ok(productGroup);
            }
            catch (Exception ex)
            {
                // The response body is just the Message string, so the exception type and stack
                // trace do not reach the client.
                return BadRequest(ex.Message);
            }
        }
		
	}
}
