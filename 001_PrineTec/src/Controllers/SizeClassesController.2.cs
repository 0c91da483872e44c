/*
 * Serves size classes under api/SizeClasses by forwarding to SizeClassService. Only the
 * single-item lookup turns a null result into 404. The list and create-or-update actions return
 * 200 with whatever the service produced, even null. Any exception in any action becomes 400
 * carrying the exception message.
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
    public class SizeClassesController : Controller
    {
        /// <summary>
        /// Injected through the constructor and used by every action; the controller holds no other
        /// state.
        /// </summary>
        private readonly SizeClassService _sizeClassService;

        public SizeClassesController(SizeClassService sizeClassService)
        {
            _sizeClassService = sizeClassService;
        }


        /// <summary>
        /// Retrieves the size class DTO for the specified size class ID.
        /// </summary>
        /// <param name="sizeClassId">The ID of the size class to retrieve.</param>
        /// <returns>The size class DTO for the specified ID, or a NotFound result if the size class doesn't exist.</returns>
        [HttpGet("{sizeClassId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SizeClassDto>> GetAsync(string sizeClassId)
        {
            try
            {
                // For GET api/SizeClasses/S1, sizeClassId is the string S1 and is passed on
                // without validation.
                var result = await _sizeClassService.GetAsync(sizeClassId);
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


        /// <summary>
        /// Retrieves a list of all size class DTOs.
        /// </summary>
        /// <returns>A list of size class DTOs.</returns>
        [HttpGet()]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<SizeClassDto>>> GetListAsync()
        {
            try
            {
                // The list goes out as returned, so an empty or null list is still answered with
                // 200 and this action never produces 404.
                var result = await _sizeClassService.GetListAsync(null);
                return Ok(result);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }


        /// <summary>
        /// Creates or updates a size class DTO based on the provided input.
        /// </summary>
        /// <param name="sc">The size class DTO to create or update.</param>
        /// <returns>The created or updated size class DTO.</returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SizeClassDto>> CreateUpdateAsync(SizeClassDto sc)
        {
            try
            {
                // Creating and updating go through the same service call, and the controller does
                // not inspect sc before passing it on.
                var result = await _sizeClassService.CreateUpdateAsync(sc);
                return Ok(result);
            }
            catch (Exception ex)
            {
                // The 400 body is the message string alone.
                return BadRequest(ex.Message);
            }
        }


    }
}
