/*
 * Provides anonymous HTTP access to product-attribute-6 data by delegating to
 * ProductAttribute6Service. A single item, the full list and a create-or-update each make one
 * awaited service call; null becomes 404, a value becomes 200 with that value, and any exception
 * becomes 400 with its message. The controller keeps no data of its own, so concurrent requests
 * share nothing but the injected service.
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
	public class ProductAttributes6Controller : Controller
	{
		/// <summary>
		/// Set once in the constructor by dependency injection and never reassigned.
		/// </summary>
		private readonly ProductAttribute6Service _productAttribute6Service;

		public ProductAttributes6Controller(ProductAttribute6Service productAttribute6Service)
		{
			_productAttribute6Service = productAttribute6Service;
		}

		/// <summary>
		/// The route is the fixed text productAttribute6Id, so the id must be sent as
		/// ?productAttribute6Id=value; a request without it passes null to the service.
		/// </summary>
		[HttpGet("productAttribute6Id")]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute6Dto>> GetAsync(string productAttribute6Id)
        {
            try
            {
                var productGroup = await _productAttribute6Service.GetAsync(productAttribute6Id);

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
        public async Task<ActionResult<System.Collections.Generic.List<SydaBex.Models.ProductAttribute6Dto>>> GetListAsync()
        {
            try
            {
                var productGroups = await _productAttribute6Service.GetListAsync(null);

                // A list with zero items still returns 200; only null leads to 404.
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
        public async Task<ActionResult<SydaBex.Models.ProductAttribute6Dto>> CreateUpdateAsync(SydaBex.Models.ProductAttribute6Dto productAttributeDto)
        {
            // The body is bound to the DTO before this runs, and with ApiController a model that
            // fails validation is answered with 400 automatically.
            try
            {
                var productGroup = await _productAttribute6Service.CreateUpdateAsync(productAttributeDto);

                if (productGroup == null)
                {
                    return NotFound();
                }

                return Ok(productGroup);
            }
            catch (Exception ex)
            {
                // The catch turns every failure into 400 with the exception message as the body.
                return BadRequest(ex.Message);
            }
        }
		
	}
}
