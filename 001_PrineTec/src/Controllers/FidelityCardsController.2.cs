/*
 * Exposes HTTP endpoints for fidelity cards under api/FidelityCards, and each one passes its input
 * straight to the injected FidelityCardService. A null service result becomes 404 and any other
 * result becomes 200. Every action except the single-card lookup catches any exception and turns
 * it into a 400. The list and transaction endpoints send back only the exception message, while
 * the create and redeem endpoints wrap it in an ErrorResult with code ERR_GENERAL. The controller
 * keeps no state other than the service reference.
 */
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class FidelityCardsController : ControllerBase
    {
        /// <summary>
        /// The service arrives through constructor injection and is never replaced after
        /// construction, so every request on this controller instance uses the same reference.
        /// </summary>
        private FidelityCardService _fidelityCardService;
        public FidelityCardsController(FidelityCardService fidelityCardService)
        {
            _fidelityCardService = fidelityCardService;
        }

        /// <summary>
        /// The route template is the literal segment fidelityCardId, not a placeholder, so the path
        /// is api/FidelityCards/fidelityCardId and the id itself binds from the query string as
        /// fidelityCardId=value.
        /// </summary>
        [HttpGet("fidelityCardId")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<FidelityCardDto>> GetAsync(string fidelityCardId)
        {
            // This action has no try/catch, unlike the others, so an exception from the service
            // leaves the action and reaches the ASP.NET Core pipeline instead of becoming a 400.
            var res = await _fidelityCardService.GetAsync(fidelityCardId);

            if (res == null)
                return NotFound();

            return Ok(res);
        }

        /// <summary>
        /// This method returns the list of all fidelityCards.
        /// </summary>
        /// <param name="fromDate">filter fromDate: date.timeOfDay parameter</param>
        /// <param name="toDate">filter toDate: date.timeOfDay parameter</param>
        /// <returns></returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<FidelityCardDto>>> GetListAsync([FromQuery] DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // A missing bound is replaced by a fixed early or late date, so the service always
                // receives both ends. With neither passed, the filter covers the whole fixed
                // range; with only toDate passed, everything from the early default up to toDate
                // is included.
                var listfilter = new DateListFilter { FromDate = fromDate ?? new DateTime(1900, 01, 01), ToDate = toDate ?? new DateTime(2100, 1, 1) };
                var res = await _fidelityCardService.GetListAsync(listfilter);

                // A null result maps to 404, while an empty list still returns 200 with an empty
                // array.
                if (res == null)
                    return NotFound();

                return Ok(res);
            }
            catch (Exception ex)
            {
                // Any failure in building the filter or inside the service ends here, so callers
                // get a 400 whose body is just the message text.
                return BadRequest(ex.Message);
            }

        }

        /// <summary>
        /// This method returns the transactions for a fidelityCard.
        /// </summary>
        /// <param name="cardBarcode">fidelity card barcode</param>
        /// <returns></returns>
        [HttpGet("GetTransactions/{cardBarcode}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<FidelityTransactionDto>>> GetTransactions(string cardBarcode)
        {
            try
            {
                // The barcode comes from the route segment unchanged and is forwarded without
                // trimming or validation.
                var res = await _fidelityCardService.GetTransactionsForCardBarcodeAsync(cardBarcode);

                if (res == null)
                    return NotFound();

                return Ok(res);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Creates (or gets if already exists) the Virtul Fidelity Cards. in Custom data the storecode lavel all the new colums of this cards should be provided
        /// </summary>
        /// <param name="input">Fidelity card data</param>
        /// <returns></returns>
        [HttpPost("CreateVirtualFidelityCard")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<FidelityCardDto>> CreateVirtualFidelityCardAsync(
                                                                  [FromBody] FidelityCardDto input )
        {
            try
            {
                var res = await _fidelityCardService.CreateVirtualFidelityCardAsync(input);

                if (res == null)
                    return NotFound();

                // Returning the DTO directly uses the implicit conversion of ActionResult<T>,
                // which yields a 200 with the object as body, just as Ok(res) would.
                return res;
            }
            catch (Exception ex)
            {
                // Failures from the create call are wrapped in an ErrorResult carrying ERR_GENERAL
                // and the exception message.
                return BadRequest(new ErrorResult("ERR_GENERAL", ex.Message));
            }
        }

        /// <summary>
        /// Redeems fidelity points to a voucher
        /// </summary>
        /// <returns></returns>
        [HttpPost("RedeemPointsToVoucher")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<TransactionResult>> RedeemPointsToVoucherAsync(
                                                                  string cardBarcode,
                                                                  int fidelityPoints,
                                                                  int storeId)
        {
            try
            {
                // cardBarcode, fidelityPoints and storeId have no route placeholders, so they bind
                // from the query string. They are forwarded unchecked, which means any handling of
                // zero or negative points is up to the service.
                var res = await _fidelityCardService.RedeemPointsToVoucherAsync(cardBarcode,
                                             fidelityPoints, storeId);

                if (res == null)
                    return NotFound();

                return res;
            }
            catch (Exception ex)
            {
                return BadRequest(new ErrorResult("ERR_GENERAL", ex.Message));
            }
        }


    }
}
