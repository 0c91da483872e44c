/*
 * Handles product-attribute-5 reads and saves over HTTP without requiring a signed-in user,
 * forwarding each call to ProductAttribute5Service. Every action follows the same order: await the
 * service, return 404 if it gave null, otherwise 200 with the result, and on any exception 400
 * with the message text. The only state is the service reference handed in through the
 * constructor.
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
	public class ProductAttributes5Controller : Controller
	{
		private readonly ProductAttribute5Service _productAttribute5Service;

		public ProductAttributes5Controller(ProductAttribute5Service productAttribute5Service)
		{
			_productAttribute5Service = productAttribute5Service;
		}

		/// <summary>
		/// The path ends in the literal word productAttribute5Id; the string parameter is bound
		/// from the query string of the same name.
		/// </summary>
		[HttpGet("productAttribute5Id")]
		[ProducesResponseType(200)]
		[ProducesResponseType(404)]
		[ProducesResponseType(400, Type = typeof(ErrorResult))]
		public async Task<ActionResult<SydaBex.Models.ProductAttribute5Dto>> GetAsync(string productAttribute5Id)
        {
            try
            {
                var productGroup = await _productAttribute5Service.GetAsync(productAttribute5Id);

                // A null from the service is the only case that produces 404 for a single item.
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
        public async Task<ActionResult<System.Collections.Generic.List<SydaBex.Models.ProductAttribute5Dto>>> GetListAsync()
        {
            try
            {
                // Null is passed because the endpoint accepts no arguments, so every caller gets
                // the same list.
                var productGroups = await _productAttribute5Service.GetListAsync(null);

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
        public async Task<ActionResult<SydaBex.Models.ProductAttribute5Dto>> CreateUpdateAsync(SydaBex.Models.ProductAttribute5Dto productAttributeDto)
        {
            try
            {
                // A returned DTO is sent back with 200; a null return is reported as 404, not as a
                // failed save.
                var productGroup = await _productAttribute5Service.CreateUpdateAsync(productAttributeDto);

                if (productGroup == null)
                {
                    return NotFound();
                }

                return Ok(productGroup);
            }
            catch (Exception ex)
            {
                // Any exception, whatever its type, is reported as 400 with only its message.
                return BadRequest(ex.Message);
            }
        }
		
	}
}
