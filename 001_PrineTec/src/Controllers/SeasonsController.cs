/*
 * Exposes season data over HTTP by forwarding each request to SeasonService and mapping the
 * outcome onto a status code. A null result becomes 404, any exception becomes 400 whose body is
 * only the exception message, and anything else is returned with 200. The controller keeps no
 * state beyond the injected service, so each action stands on its own.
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
    public class SeasonsController : Controller
    {
        private readonly SeasonService _seasonService;

        public SeasonsController(SeasonService seasonService)
        {
            _seasonService = seasonService;
        }

        /// <summary>
        /// GET api/Seasons/{seasonId} hands the raw route string to the service, and whatever comes
        /// back is sent unchanged, even though it is typed as a list.
        /// </summary>
        [HttpGet("{seasonId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<SeasonDto>>> GetAsync(string seasonId)
        {

            try
            {
                var list = await _seasonService.GetAsync(seasonId);
                if (list == null)
                {
                    return NotFound();
                }
                return Ok(list);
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
        public async Task<ActionResult<List<SeasonDto>>> GetListAsync()
        {
            try
            {
                var list = await _seasonService.GetListAsync();
                if (list == null)
                {
                    return NotFound();
                }
                return Ok(list);
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }


        /// <summary>
        /// POST api/Seasons makes a single service call for both create and update, and a null
        /// reply from that call is reported as 404 rather than as a failed save.
        /// </summary>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SeasonDto>> CreateUpdateAsync(SeasonDto season)
        {

            try
            {
                var item = await _seasonService.CreateUpdateAsync(season);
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
    }
}
