/*
 * Exposes product-attribute-1 records over HTTP by passing each request to the injected
 * ProductAttribute1Service and turning its answer into a status code. All three actions share one
 * pattern: a null result becomes 404, a value becomes 200 with that value as the body, and any
 * exception becomes 400 carrying only its message.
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
	public class ProductAttributes1Controller : Controller
	{
		private readonly ProductAttribute1Service _productAttribute1Service;

		public ProductAttributes1Controller(ProductAttribute1Service productAttribute1Service)
		{
			_productAttribute1Service = productAttribute1Service;
		}

		/// <summary>
		/// The template is fixed text, not a {placeholder}, so the id comes from the query string:
		/// GET api/ProductAttributes1/productAttribute1Id?productAttribute1Id=7 hands "7" to the
		/// service.
		/// </summary>
		[HttpGet("productAttribute1Id")]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute1Dto>> GetAsync(string productAttribute1Id)
		{
			try
			{
				var productGroup = await _productAttribute1Service.GetAsync(productAttribute1Id);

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
		public async Task<ActionResult<System.Collections.Generic.List<SydaBex.Models.ProductAttribute1Dto>>> GetListAsync()
		{
			try
			{
				var productGroups = await _productAttribute1Service.GetListAsync(null);

				// Only a null list gives 404; an empty list passes and returns 200 with an empty
				// array.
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
		
		/// <summary>
		/// The DTO binds from the request body, and because of ApiController an invalid model is
		/// answered with 400 before this method runs.
		/// </summary>
		[HttpPost]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute1Dto>> CreateUpdateAsync(SydaBex.Models.ProductAttribute1Dto productAttributeDto)
		{
			try
			{
				var productGroup = await _productAttribute1Service.CreateUpdateAsync(productAttributeDto);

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
		
	}
}
