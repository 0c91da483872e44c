/*
 * Exposes product groups over HTTP under api/ProductGroups by passing each request to the injected
 * ProductGroupService and turning its result into a status code. Every action follows the same
 * pattern. It awaits the service and answers 404 when the result is null and 200 with the value
 * otherwise. If the call throws, it answers 400 with only the exception's message text.
 */
using AutoMapper;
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
    public class ProductGroupsController : Controller
    {
        /// <summary>
        /// Supplied by dependency injection for each controller instance; the controller keeps no
        /// other state.
        /// </summary>
        private readonly ProductGroupService _productGroupService;

        public ProductGroupsController(ProductGroupService productGroupService)
        {
            _productGroupService = productGroupService;
        }

        [HttpGet("{productGroupId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProductGroupDto>>> GetAsync(string productGroupId)
        {
            try
            {
                // A route such as api/ProductGroups/A1 arrives here with productGroupId set to
                // that segment as a raw string, and nothing checks its format before the service
                // sees it.
                var result = await _productGroupService.GetAsync(productGroupId);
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

        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<ProductGroupDto>>> GetListAsync()
        {
            try
            {

                // Passes a null filter, so the service alone decides which groups come back.
                var result = await _productGroupService.GetListAsync(null);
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


        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<ProductGroupDto>> CreateUpdateAsync(ProductGroupDto productGroup)
        {
            try
            {
                // With [ApiController], this complex parameter is bound from the JSON request body
                // without an explicit [FromBody].
                var result = await _productGroupService.CreateUpdateAsync(productGroup);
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

    }
}
