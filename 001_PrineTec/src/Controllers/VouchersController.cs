/*
 * Read-only voucher API over VoucherService, offering a lookup by code, a list filtered by date
 * and store, and the list for one contact. Each action forwards its parameters to the matching
 * service call and turns the result into an HTTP response. The two list actions convert any
 * exception into a 400 response carrying the exception message.
 */
using SydaBex.Models.InterfaceModels;
using SydaBex.Models;
using SydaBex.Services;
using Microsoft.AspNetCore.Mvc;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class VouchersController : ControllerBase
    {
        private VoucherService _voucherService;

        public VouchersController(VoucherService voucherService)
        {
            _voucherService = voucherService;
        }

        /// <summary>
        /// Ricerca voucher tramite codice voucher
        /// </summary>
        /// <param name="voucherCode">Codice voucher</param>
        /// <returns>Voucher</returns>
        [HttpGet("{voucherCode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        public async Task<ActionResult<VoucherDto>> GetAsync(string voucherCode)
        {
            // A null from the service means no voucher has that code, and the action returns 404.
            // Exceptions raised here are not caught by this action.
            VoucherDto? item = await _voucherService.GetAsync(voucherCode);
            if (item == null) return NotFound();
            return Ok(item);
        }


        /// <summary>
        /// Ricerca Voucher filtrando in base a codice centro e data
        /// </summary>
        /// <param name="fromDate">data maggiore o uguale a</param>
        /// <param name="toDate">data minore o uguale a</param>
        /// <param name="storeCode">codice centro</param>
        /// <returns>Lista di Voucher</returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<VoucherDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate, string? storeCode = null)
        {
            try
            {
                // Missing bounds are replaced by a fixed far-past date and a fixed far-future
                // date, so omitting both covers vouchers of any date. A null storeCode is passed
                // to the service unchanged.
                var filter = new DateStoreListFilter()
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1),
                    SourceStoreCode = storeCode
                };

                var items = await _voucherService.GetListAsync(filter);
                // The result is returned as 200 whatever its size, including an empty list.
                return Ok(items);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }


        /// <summary>
        /// Restituisce la lista dei Voucher associati al cliente indicato
        /// </summary>
        /// <param name="contactId">Codice cliente</param>
        /// <returns>Lista di Voucher</returns>
        [HttpGet("filter/{contactId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(500, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<VoucherDto>>> GetVouchersForContactAsync(Guid contactId)
        {
            try
            {
                var items = await _voucherService.GetVouchersForContactAsync(contactId);

                // Only a null result gives a 404 whose message names the contact. An empty list is
                // still returned as 200.
                if (items == null)
                    return NotFound($"No Vouchers found for ContactId {contactId}");


                return Ok(items);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }

}
