/*
 * Maps product-attribute-4 requests under api/ProductAttributes4 onto ProductAttribute4Service,
 * with no authentication required. Each action awaits one service call and converts the outcome:
 * null to 404, a value to 200, an exception to 400 whose body is the exception message. The
 * controller adds no validation or mapping of its own, so the response body is exactly what the
 * service returns.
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
	public class ProductAttributes4Controller : Controller
	{
		/// <summary>
		/// Readonly and assigned once from dependency injection, so all actions of one request
		/// share the same service instance.
		/// </summary>
		private readonly ProductAttribute4Service _productAttribute4Service;

		public ProductAttributes4Controller(ProductAttribute4Service productAttribute4Service)
		{
			_productAttribute4Service = productAttribute4Service;
		}

		/// <summary>
		/// For GET api/ProductAttributes4/productAttribute4Id?productAttribute4Id=abc the value
		/// "abc" reaches the service; without the query value the id is null.
		/// </summary>
		[HttpGet("productAttribute4Id")]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute4Dto>> GetAsync(string productAttribute4Id)
        {
            try
            {
                var productGroup = await _productAttribute4Service.GetAsync(productAttribute4Id);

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
        public async Task<ActionResult<System.Collections.Generic.List<SydaBex.Models.ProductAttribute4Dto>>> GetListAsync()
        {
            try
            {
                var productGroups = await _productAttribute4Service.GetListAsync(null);

                // An empty list passes this check and goes back as 200 with an empty array.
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
        public async Task<ActionResult<SydaBex.Models.ProductAttribute4Dto>> CreateUpdateAsync(SydaBex.Models.ProductAttribute4Dto productAttributeDto)
        {
            try
            {
                var productGroup = await _productAttribute4Service.CreateUpdateAsync(productAttributeDto);

                if (productGroup == null)
                {
                    return NotFound();
                }

                return Ok(productGroup);
            }
            catch (Exception ex)
            {
                // Catching Exception itself means any failure inside the awaited service call ends
                // here as a 400.
                return BadRequest(ex.Message);
            }
        }
		
	}
}
