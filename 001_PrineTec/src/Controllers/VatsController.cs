/*
 * Serves VAT records keyed by a string VAT code to anonymous callers, delegating every action to
 * VatService. Lookup, list and create-or-update all answer 404 when the service returns null, and
 * 200 with the result otherwise. Each action catches every exception from its service call and
 * returns the message as a 400 body, so service exceptions become 400 responses rather than
 * propagating.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class VatsController : Controller
    {
        private readonly VatService _vatService;

        /// <summary>
        /// VatService arrives through dependency injection. Nothing else is initialized.
        /// </summary>
        public VatsController(VatService vatService)
        {
            _vatService = vatService;
        }

        /// <summary>
        /// Select VAT by VAT Code
        /// </summary>
        /// <param name="vatCode">VatCode</param>
        /// <returns>VAT</returns>
        [HttpGet("{vatCode}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<VatDto>> GetAsync(string vatCode)
        {
            try
            {
                // vatCode comes from the route as a string and is passed on unchanged. A null
                // result gives 404.
                VatDto vat = await _vatService.GetAsync(vatCode);
                if (vat == null)
                {
                    return NotFound();
                }
                return Ok(vat);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Select VAT list
        /// </summary>
        /// <returns>VAT list</returns>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<VatDto>>> GetListAsync()
        {
            try
            {
                // The service is called with null as its argument. Only a null list produces 404,
                // not an empty one.
                List<VatDto> vatList = await _vatService.GetListAsync(null);
                if (vatList == null)
                {
                    return NotFound();
                }
                return Ok(vatList);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or update Vat
        /// </summary>
        /// <param name="vatDto">Vat</param>
        /// <returns>Vat</returns>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<VatDto>> CreateUpdateAsync([FromBody] VatDto vatDto)
        {
            try
            {
                // A null result from the create-or-update call is answered with 404, the same
                // handling the read actions use.
                VatDto vat = await _vatService.CreateUpdateAsync(vatDto);
                if (vat == null)
                {
                    return NotFound();
                }
                return Ok(vat);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
