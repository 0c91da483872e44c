/*
 * Serves size classes over HTTP by passing each request to SizeClassService and turning the result
 * into a response, with any exception becoming 400 carrying just its message. Only the single-item
 * lookup checks for null and answers 404, while the list and save actions return whatever the
 * service gives with 200.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class SizeClassesController : Controller
    {
        private readonly SizeClassService _sizeClassService;

        public SizeClassesController(SizeClassService sizeClassService)
        {
            _sizeClassService = sizeClassService;
        }

        [HttpGet("{sizeClassId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SizeClassDto>> GetAsync(string sizeClassId)
        {

            try
            {
                var item = await _sizeClassService.GetAsync(sizeClassId);
                if (item == null)
                {
                    return NotFound();
                }
                return Ok(item);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }


        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<SizeClassDto>>> GetListAsync()
        {
            try
            {
                // There is no null check here, so a null list goes to Ok, which the default output
                // formatters send as 204 No Content rather than 404.
                var list = await _sizeClassService.GetListAsync();
                return Ok(list);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }

        }






        /// <summary>
        /// POST api/SizeClasses covers both create and update in one service call; the body binds
        /// to SizeClassDto, and the returned item goes out through Ok even when it is null.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SizeClassDto>> CreateUpdateAsync(SizeClassDto sc)
        {

            try
            {

                var item = await _sizeClassService.CreateUpdateAsync(sc);
                return Ok(item);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

    }
}
