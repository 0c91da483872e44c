/*
 * Serves product types under api/ProductTypes by passing requests straight to ProductTypeService.
 * No action here checks for a null service result, so a missing item or list is still answered
 * with 200. Only a thrown exception changes the outcome, and it becomes 400 with the message text
 * as the body.
 */
using DevExpress.Xpo;
using CyreFen;
using ZalleVel;
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NLog;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class ProductTypesController : Controller
    {
        private readonly ProductTypeService _productTypeService;

        public ProductTypesController(ProductTypeService productTypeService)
        {
            _productTypeService = productTypeService;
        }


        [HttpGet("{productTypeId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProductTypeDto>> GetListAsync(string productTypeId)
        {
            try
            {
                // This action shares the name GetListAsync with the parameterless one, but the two
                // differ by signature and route template, so a request with the {productTypeId}
                // segment selects this one.
                var result = await _productTypeService.GetAsync(productTypeId);

               
                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProductTypeDto>>> GetListAsync()
        {
            try
            {

                // The null argument leaves any filtering to the service.
                var result = await _productTypeService.GetListAsync(null);


                return Ok(result);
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
        public async Task<ActionResult<ProductTypeDto>> CreateUpdateAsync(ProductTypeDto productType)
        {
            try
            {

                // Whatever the service returns, including null, is passed through Ok unchanged.
                var result = await _productTypeService.CreateUpdateAsync(productType);


                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
            
        }

    }
}
