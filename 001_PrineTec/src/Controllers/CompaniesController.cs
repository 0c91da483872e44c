/*
 * Gives anonymous read-only access to companies through CompanyService, either one company by
 * external id or the full list. It repeats the colour controller's handling: a null result is
 * mapped to 404, and any exception is mapped to 400 with only the message text.
 */
using System;
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using static SydaBex.Services.ColorService;
using static SydaBex.Services.CompanyService;

namespace PrineTec.Controllers
{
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

        [HttpGet("{companyExternalId}")]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<CompanyDto>>> GetAsync(int companyExternalId)
        {
            try
            {
                // The external id goes to the service unchanged, and a null result means no match,
                // which gives 404.
                CompanyDto Company = await _companyService.GetAsync(companyExternalId);

                if (Company == null)
                {
                    return NotFound();
                }

                return Ok(Company);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        [HttpGet]
        [ProducesResponseType(statusCode: 200)]
        [ProducesResponseType(statusCode: 404)]
        [ProducesResponseType(statusCode: 400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<CompanyDto>>> GetListAsync()
        {
            try
            {
                // Only a null list produces 404; an empty list is a normal 200 response with an
                // empty array.
                List<CompanyDto> colors = await _companyService.GetListAsync();

                if (colors == null)
                {
                    return NotFound();
                }

                return Ok(colors);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
