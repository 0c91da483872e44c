/*
 * Accepts a single POST at api/Movements and hands the posted movement to MovementService, which
 * creates or updates it and returns the stored result. The controller is marked AllowAnonymous, so
 * calls need no authentication. A null result becomes 404 and any exception becomes a 400 carrying
 * only the exception message.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class MovementsController : Controller
    {
        private readonly MovementService _movementService;

        public MovementsController(MovementService movementService)
        {
            _movementService = movementService;
        }

        /// <summary>
        /// Creates or updates a movement.
        /// </summary>
        /// <param name="movementDto"></param>
        /// <returns>Movement</returns>
        /// <response code="200">Returns a Movement</response>
        /// <response code="404">If the movement cannot be found</response>
        /// <response code="400">If the movement has null values</response>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<MovementDto>> CreateUpdateAsync(MovementDto movementDto)
        {
            try
            {
                // With [ApiController], the complex MovementDto parameter binds from the request
                // body even though [FromBody] is not written.
                var movement = await _movementService.CreateUpdateAsync(movementDto);

                if (movement == null)
                {
                    return NotFound();
                }

                return Ok(movement);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
