/*
 * Serves fidelity card data over HTTP: lookup of a single card, a date-filtered card list, a
 * card's transactions by barcode, creation of a virtual card, and conversion of points into a
 * voucher. Each action forwards its inputs to the injected fidelity card service, then maps a null
 * result to 404 and a value to 200. The list and transaction actions answer errors with 400 and
 * the bare exception message. The two POST actions instead wrap the message in an ErrorResult
 * tagged ERR_GENERAL.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using SydaBex.Services;
using SydaBex.Models;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class FidelityCardsController : ControllerBase
    {
        /// <summary>
        /// Assigned once in the constructor and shared by every action of this controller instance.
        /// </summary>
        private FidelityCardService _fidelityCardService;

        public FidelityCardsController(FidelityCardService fidelityCardService)
        {
            _fidelityCardService = fidelityCardService;
        }

        [HttpGet("fidelityCardId")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<FidelityCardDto>?> GetAsync(string fidelityCardId)
        {
            var result = await _fidelityCardService.GetAsync(fidelityCardId);

            if (result == null)
            {
                return NotFound();
            }

            return Ok(result);
        }

        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<FidelityCardDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // Unlike the store-filtered lists, this filter holds only a date range. Absent
                // bounds default to 1900-01-01 and 2100-01-01.
                var input = new SydaBex.Models.InterfaceModels.DateListFilter
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 1, 1)
                };

                var result = await _fidelityCardService.GetListAsync(input);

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

        [HttpGet("GetTransactions/{cardBarcode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<List<FidelityTransactionDto>>> GetTransactions(string cardBarcode)
        {
            try
            {
                var result = await _fidelityCardService.GetTransactionsForCardBarcodeAsync(cardBarcode);

                // Only null gives 404, so an empty transaction list returned by the service still
                // yields 200.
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

        [HttpPost("CreateVirtualFidelityCard")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<FidelityCardDto>> CreateVirtualFidelityCardAsync([FromBody] FidelityCardDto input)
        {
            try
            {
                var result = await _fidelityCardService.CreateVirtualFidelityCardAsync(input);

                if (result == null)
                {
                    return NotFound();
                }

                // Returning the DTO directly relies on the implicit conversion to
                // ActionResult<FidelityCardDto>, which produces the same 200 response as
                // Ok(result).
                return result;
            }
            catch (Exception ex)
            {
                return BadRequest(new ErrorResult("ERR_GENERAL", ex.Message));
            }
        }

        [HttpPost("RedeemPointsToVoucher")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(typeof(ErrorResult), 400)]
        public async Task<ActionResult<TransactionResult>> RedeemPointsToVoucherAsync(string cardBarcode, int fidelityPoints, int storeId)
        {
            // The parameters have no [FromBody], so [ApiController] inference binds these simple
            // types from the query string and the POST needs no body.
            try
            {
                var result = await _fidelityCardService.RedeemPointsToVoucherAsync(cardBarcode, fidelityPoints, storeId);

                if (result == null)
                {
                    return NotFound();
                }

                return result;
            }
            catch (Exception ex)
            {
                // The ErrorResult gives callers the fixed code ERR_GENERAL alongside the exception
                // text, matching the declared 400 response type.
                return BadRequest(new ErrorResult("ERR_GENERAL", ex.Message));
            }
        }
    }
}
