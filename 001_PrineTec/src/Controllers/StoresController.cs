/*
 * Exposes store records to anonymous callers, with every action delegating to StoreService: lookup
 * by id, two list reads, create-or-update and delete. Reads and the write answer 404 when the
 * service returns null, and otherwise return 200 with the result. Every action wraps its service
 * call in the same try/catch. Any exception raised by the service therefore becomes a 400 whose
 * body is just the exception message.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class StoresController : ControllerBase
    {
        private readonly StoreService _storeService;

        /// <summary>
        /// StoreService is supplied by dependency injection. The controller keeps it in a readonly
        /// field and does no other setup.
        /// </summary>
        public StoresController(StoreService storeService)
        {
            _storeService = storeService;
        }

        /// <summary>
        /// Select store by StoreId
        /// </summary>
        /// <param name="storeId">Store ID</param>
        /// <returns>Store</returns>
        [HttpGet("{storeId}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<StoreDto>> GetAsync(int storeId)
        {
            try
            {
                // A null from the service is turned into 404 rather than a 200 with an empty body.
                StoreDto store = await _storeService.GetAsync(storeId);
                if (store == null)
                {
                    return NotFound();
                }
                return Ok(store);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Get list of store
        /// </summary>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>List of store</returns>
        [HttpGet("filter")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<StoreDto>>> GetListAsync(
            DateTime? fromDate,
            DateTime? toDate)
        {
            try
            {
                // Omitted dates fall back to fixed bounds in years 1900 and 2100. A request with
                // no query parameters therefore covers that whole window.
                DateListFilter dateListFilter = new()
                {
                    FromDate = fromDate ?? new DateTime(1900, 1, 1),
                    ToDate = toDate ?? new DateTime(2100, 1, 1)
                };
                List<StoreDto> stores = await _storeService.GetListAsync(dateListFilter);
                // Only a null list yields 404. An empty list is still returned with 200.
                if (stores == null)
                {
                    return NotFound();
                }
                return Ok(stores);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }

        }

        /// <summary>
        /// Get list of store
        /// </summary>
        /// <returns>List of store</returns>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<StoreDto>>> GetListAsync()
        {
            try
            {
                // This parameterless overload uses DateTime.MinValue and DateTime.MaxValue, a
                // wider range than the 1900 to 2100 defaults of the filter action. It is bounded
                // only by what DateTime can represent.
                DateListFilter dateListFilter = new()
                {
                    FromDate = DateTime.MinValue,
                    ToDate = DateTime.MaxValue
                };
                List<StoreDto> stores = await _storeService.GetListAsync(dateListFilter);
                // The null check matches the filtered overload: a null list gives 404, and an
                // empty one gives 200.
                if (stores == null)
                {
                    return NotFound();
                }
                return Ok(stores);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or update Store
        /// </summary>
        /// <param name="createUpdateStoreDTO">Store model</param>
        /// <returns>Store</returns>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<StoreDto>> CreateOrUpdateAsync([FromBody] StoreDto createUpdateStoreDTO)
        {
            try
            {
                // The same DTO is used for both create and update. This endpoint always passes
                // true as the second argument.
                StoreDto store = await _storeService.CreateOrUpdateAsync(createUpdateStoreDTO, true);
                // A null result from the write is reported as 404, not as a 400.
                if (store == null)
                {
                    return NotFound();
                }
                return Ok(store);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Delete store
        /// </summary>
        /// <param name="storeCode">Store ID</param>
        /// <returns>No content</returns>
        [HttpDelete]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult> DeleteAsync(int storeCode)
        {
            try
            {
                // storeCode arrives as an int from the query string and goes straight to the
                // service. The action returns 200 with no body whenever the call completes without
                // throwing.
                await _storeService.DeleteAsync(storeCode);
                return Ok();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

    }
}
