/*
 * Offers read and create-or-update access to suppliers through SupplierService, routed under
 * api/Suppliers. Unlike the sibling controllers, it carries no AllowAnonymous attribute, so
 * whatever authorization the application configures applies here. Each action passes its input to
 * the service and returns the result with 200. Any exception thrown by the service becomes a 400
 * holding the exception message.
 */
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class SuppliersController : ControllerBase
    {
        private readonly SupplierService _supplierService;

        /// <summary>
        /// SupplierService comes from dependency injection and is kept in a readonly field that
        /// every action uses.
        /// </summary>
        public SuppliersController(SupplierService supplierService)
        {
            _supplierService = supplierService;
        }

        /// <summary>
        /// Select supplier by SupplierId
        /// </summary>
        /// <param name="supplierId">Supplier ID</param>
        /// <returns>Supplier</returns>
        [HttpGet("{supplierId}")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SupplierDto>> GetAsync(int supplierId)
        {
            try
            {
                // Whatever the service returns, null included, is sent with 200. Only an exception
                // leads to a different status.
                SupplierDto supplier = await _supplierService.GetAsync(supplierId);
                return Ok(supplier);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Select supplier list
        /// </summary>
        /// <returns>Supplier list</returns>
        [HttpGet]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<SupplierDto>>> GetListAsync()
        {
            try
            {
                // null is always passed as the service argument, so callers have no way to narrow
                // this list.
                List<SupplierDto> supplier = await _supplierService.GetListAsync(null);
                return Ok(supplier);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or update Supplier
        /// </summary>
        /// <param name="createUpdateSupplierDTO">Supplier model</param>
        /// <returns>Supplier</returns>
        [HttpPost]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest, Type = typeof(ErrorResult))]
        public async Task<ActionResult<SupplierDto>> CreateUpdateAsync([FromBody] SupplierDto createUpdateSupplierDTO)
        {
            try
            {
                // One DTO serves both creating and updating. The supplier object the service
                // returns is echoed back to the caller with 200.
                SupplierDto supplier = await _supplierService.CreateUpdateAsync(createUpdateSupplierDTO);
                return Ok(supplier);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
