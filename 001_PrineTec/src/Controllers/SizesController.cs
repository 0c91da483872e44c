/*
 * Exposes sizes over HTTP, looked up by size code, by forwarding each call to SizeService and
 * mapping the outcome to a status code. A null result for a code gives 404, and any thrown
 * exception gives 400 with its message as the body. The list and save actions pass the service
 * result straight to Ok.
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
    public class SizesController : Controller
    {
        private readonly SizeService _sizeService;

        public SizesController(SizeService sizeService)
        {
            _sizeService = sizeService;
        }

        /// <summary>
        /// GET api/Sizes/{sizeCode} passes the raw route string to the service as the code.
        /// </summary>
        [HttpGet("{sizeCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SizeDto>> GetAsync(string sizeCode)
        {

            try
            {
                var item = await _sizeService.GetAsync(sizeCode);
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
        public async Task<ActionResult<List<SizeDto>>> GetListAsync()
        {
            try
            {
                // The list call always passes null to the service, so this endpoint applies no
                // filtering of its own.
                var list = await _sizeService.GetListAsync(null);
                return Ok(list);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }

        }






        /// <summary>
        /// A single POST both creates and updates, and the result is returned with 200 even when it
        /// is null.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SizeDto>> CreateUpdateAsync(SizeDto sc)
        {

            try
            {

                var item = await _sizeService.CreateUpdateAsync(sc);
                return Ok(item);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

    }
}
