/*
 * Serves anonymous read-only endpoints under api/Companies: one lookup by external id and one full
 * list, both sent to the injected CompanyService. A null result becomes 404, any exception becomes
 * 400 with the exception message, and anything else is returned as 200.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    /// <summary>
    /// Class with functions for <see cref="CompanyDto"/> data.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class CompaniesController : Controller
    {
        private readonly CompanyService _companyService;
        public CompaniesController(CompanyService companyService)
        {
            _companyService = companyService;
        }

        /// <summary>
        /// Gets the <see cref="List<CompanyDto>"/> with specified external id.
        /// </summary>
        /// <returns>A <see cref="List<CompanyDto>"/>.</returns>
        [HttpGet("{companyExternalId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<CompanyDto>>> GetAsync(int companyExternalId)
        {
            try
            {
                // A non-numeric id segment fails int binding, which [ApiController] answers with
                // 400 before this action runs.
                var item = await _companyService.GetAsync(companyExternalId);
                if (item == null)
                {
                    return NotFound();
                }

                return Ok(item);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Gets the <see cref="List<CompanyDto>"/>.
        /// </summary>
        /// <returns>List of <see cref="CompanyDto>"/>.</returns>
        [HttpGet]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<CompanyDto>>> GetListAsync()
        {
            try
            {
                // null is the service's only argument, and this action has no query parameters, so
                // every call asks for the same list.
                var list = await _companyService.GetListAsync(null);
                // An empty list is not treated as missing: only null yields 404.
                if (list == null)
                {
                    return NotFound();
                }

                return Ok(list);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }

}
