/*
 * Serves discount types read-only over HTTP through the injected DiscountTypeService, with one
 * lookup by string id and one unfiltered list. Each action maps a null service result to 404, a
 * value to 200, and an exception to 400 that carries the exception message.
 */
using ZalleVel.Model;
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DiscountTypesController : ControllerBase
    {
        /// <summary>
        /// The constructor sets this once, and both actions share it.
        /// </summary>
        private readonly DiscountTypeService _discountTypeService;
        public DiscountTypesController(DiscountTypeService discountTypeService)
        {
            _discountTypeService = discountTypeService ;
        }

        /// <summary>
        /// Returns a discountType based on id
        /// </summary>
        [HttpGet("{discountTypeId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<DiscountTypeDto>>> GetAsync(string discountTypeId)
        {
            try
            {
                // The id is a string taken from the route segment and passed on unchanged; a null
                // result from the service ends as 404.
                var discountTypeDto = await _discountTypeService.GetAsync(discountTypeId);
                if (discountTypeDto == null)
                {
                    return NotFound();
                }
                return Ok(discountTypeDto);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Returns list of discountTypes
        /// </summary>
        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<DiscountTypeDto>>> GetListAsync()
        {
            try
            {
                // Null is passed as the filter argument, so a caller cannot narrow the list
                // through this endpoint. A null list gives 404, while an empty list still gives
                // 200.
                var discountTypeDtos = await _discountTypeService.GetListAsync(null);
                if (discountTypeDtos == null)
                {
                    return NotFound();
                }
                return Ok(discountTypeDtos);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
