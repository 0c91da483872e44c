/*
 * Serves product-attribute-2 data through anonymous endpoints that await one
 * ProductAttribute2Service call each and map the outcome to a response: null to 404, a value to
 * 200, and a thrown exception to 400 with its message as the body.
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
	public class ProductAttributes2Controller : Controller
	{
		/// <summary>
		/// Supplied by dependency injection and set once in the constructor; every action goes
		/// through this one instance.
		/// </summary>
		private readonly ProductAttribute2Service _productAttribute2Service;

		public ProductAttributes2Controller(ProductAttribute2Service productAttribute2Service)
		{
			_productAttribute2Service = productAttribute2Service;
		}

		[HttpGet("productAttribute2Id")]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute2Dto>> GetAsync(string productAttribute2Id)
		{
			try
			{
				var productGroup = await _productAttribute2Service.GetAsync(productAttribute2Id);

				if (productGroup == null)
				{
					return NotFound();
				}

				return Ok(productGroup);
			}
			catch (Exception ex)
			{
				// Every exception type is caught here, so a failing service call produces 400 with
				// the message text instead of propagating out of the action.
				return BadRequest(ex.Message);
			}
		}
		
		[HttpGet]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<System.Collections.Generic.List<SydaBex.Models.ProductAttribute2Dto>>> GetListAsync()
		{
			try
			{
				var productGroups = await _productAttribute2Service.GetListAsync(null);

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
		public async Task<ActionResult<SydaBex.Models.ProductAttribute2Dto>> CreateUpdateAsync(SydaBex.Models.ProductAttribute2Dto productAttributeDto)
		{
			try
			{
				// Whether the DTO is inserted or updated is left to the service; this action only
				// turns a null return into 404.
				var productGroup = await _productAttribute2Service.CreateUpdateAsync(productAttributeDto);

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
