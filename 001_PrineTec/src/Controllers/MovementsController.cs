/*
 * Accepts a movement record over HTTP and passes it to the injected movement service to be created
 * or updated. It answers 404 when the service returns null, 200 with the saved movement otherwise,
 * and 400 with the exception message on failure.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [Microsoft.AspNetCore.Authorization.AllowAnonymous]
    public class MovementsController : Controller
    {
        private readonly MovementService _movementService;

        public MovementsController(MovementService movementService)
        {
            _movementService = movementService;
        }

        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]

        public async Task<ActionResult<MovementDto>?> CreateUpdateAsync(MovementDto movementDto)
        {
            try
            {
                var result = await _movementService.CreateUpdateAsync(movementDto);

                if (result is null)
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
