/*
 * Exposes delivery documents over HTTP by handing each request to the injected
 * DeliveryDocumentService and turning its result into a response. All three actions follow one
 * pattern: a null result from the service becomes 404, a non-null result becomes 200 with the
 * payload, and any exception becomes 400 whose body is the exception message. The list action
 * first fills in any missing date bounds, so the service always receives both ends of the range.
 */
using ZalleVel.Model;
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
    [AllowAnonymous]
    public class DeliveryDocumentsController : ControllerBase
    {
        /// <summary>
        /// The constructor sets this service once, and every action delegates its work to it.
        /// </summary>
        private readonly DeliveryDocumentService _deliveryDocumentService;

        public DeliveryDocumentsController(DeliveryDocumentService deliveryDocumentService)
        {
            _deliveryDocumentService = deliveryDocumentService;
        }

        /// <summary>
        /// Returns a delivery based on id
        /// </summary>
        /// <returns></returns>
        [HttpGet("{deliveryDocumentId}")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<DeliveryDocumentDto>> GetAsync(Guid deliveryDocumentId)
        {
            try
            {
                // A Guid that matches no document comes back as null and ends as 404.
                var deliveryDocumentDto = await _deliveryDocumentService.GetAsync(deliveryDocumentId);
                if (deliveryDocumentDto == null)
                {
                    return NotFound();
                }
                return deliveryDocumentDto != null ? Ok(deliveryDocumentDto) : NotFound();
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Returns list of deliveries with optional filters
        /// </summary>
        /// <returns></returns>
        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<DeliveryDocumentDto>>> GetListAsync(DateTime? fromDate, DateTime? toDate, string? sourceStoreCode, string? destinationStoreCode)
        {            
            try
            {
                // Absent dates are replaced by fixed far-past and far-future values, so a request
                // with neither date covers the whole range. For example, a request with only
                // toDate set searches from the far-past default up to that toDate. Both store
                // codes pass through unchanged, with null meaning not supplied.
                var filter = new DateStoreListFilter()
                {
                    FromDate = fromDate.HasValue ? fromDate : new DateTime(1900, 1, 1),
                    ToDate = toDate.HasValue ? toDate : new DateTime(2100, 1, 1),
                    SourceStoreCode = sourceStoreCode,
                    DestinationStoreCode = destinationStoreCode
                };
                var deliveryDocumentsDtos = await _deliveryDocumentService.GetListAsync(filter);
                // A null list gives 404, but an empty list still gives 200 with an empty array.
                if (deliveryDocumentsDtos == null)
                {
                    return NotFound();
                }
                return Ok(deliveryDocumentsDtos);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }

        /// <summary>
        /// Create or Update list of deliveries
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> CreateOrUpdateList([FromBody] List<DeliveryDocumentDto> deliveryDocuments)
        {
            try
            {
                // The whole list goes to the service in a single call, and the service decides per
                // document whether to insert or update; the response body is whatever the service
                // returns.
                var resultDeliveries = await _deliveryDocumentService.CreateUpdateListAsync(deliveryDocuments);

                if (resultDeliveries == null) { return NotFound(); };

                return Ok(resultDeliveries);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
    }
}
