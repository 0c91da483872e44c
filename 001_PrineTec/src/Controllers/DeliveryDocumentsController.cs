/*
 * Exposes delivery documents over HTTP at api/DeliveryDocuments without requiring authentication,
 * handing every request to the injected DeliveryDocumentService and turning its result into a
 * response. Each action follows one pattern: a null result becomes 404, a value becomes 200 with
 * that value as the body, and any exception becomes 400 carrying only the exception message. The
 * list action first builds a DateStoreListFilter from optional query values, and the POST action
 * passes the whole body list to the service in a single call.
 */
using DevExpress.Xpo;
using SydaBex;
using SydaBex.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SydaBex.Models;
using AutoMapper;
using Microsoft.Extensions.Configuration;
using ZalleVel;
using DevExpress.Xpo.Metadata.Helpers;
using SydaBex.Models.InterfaceModels;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class DeliveryDocumentsController : ControllerBase
    {
        /// <summary>
        /// Set once by dependency injection; the controller holds no other state, so each request
        /// depends only on this service.
        /// </summary>
        private readonly DeliveryDocumentService _deliveryDocumentService;

        public DeliveryDocumentsController(DeliveryDocumentService deliveryDocumentService)
        {
            _deliveryDocumentService = deliveryDocumentService;
        }

        [HttpGet("{deliveryDocumentId}")]

        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<DeliveryDocumentDto>> GetAsync
                        (
                            Guid deliveryDocumentId
                        )
        {
            try
            {
                var deliveryDocumentDto = await _deliveryDocumentService.GetAsync(deliveryDocumentId);
                if (deliveryDocumentDto == null)
                {
                    return NotFound();
                }
                

                return deliveryDocumentDto != null ? Ok(deliveryDocumentDto) : NotFound();
            }
            catch (Exception ex)
            {
                // Every exception, whatever its cause, reaches the client as 400 with the raw
                // message text rather than as a server error.
                return BadRequest(ex.Message);
            }
        }

        [HttpGet("filter")]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult<List<DeliveryDocumentDto>>> GetListAsync(
            
                        DateTime? fromDate,
                        DateTime? toDate,
                        string sourceStoreCode,
                        string destinationStoreCode)
        {
            try
            {
                // A missing fromDate defaults to the start of 1900 and a missing toDate to the
                // start of 2100, so omitting both still gives the service a bounded range; store
                // codes are passed unchanged and are null when absent from the query.
                var filter = new DateStoreListFilter()
                {
                    FromDate = fromDate.HasValue ? fromDate.Value : new DateTime(1900, 01, 01),
                    ToDate = toDate.HasValue ? toDate.Value : new DateTime(2100, 01, 01),
                    SourceStoreCode = sourceStoreCode,
                    DestinationStoreCode = destinationStoreCode
                };
                var result = await _deliveryDocumentService.GetListAsync(filter);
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

        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(404)]
        [ProducesResponseType(400, Type = typeof(ErrorResult))]
        public async Task<ActionResult> CreateOrUpdateList([FromBody] List<DeliveryDocumentDto> deliveryDocuments)
        {
            try
            {
                // Whether each entry is created or updated is decided by the service, not here; a
                // null return is reported as 404.
                var result = await _deliveryDocumentService.CreateUpdateListAsync(deliveryDocuments);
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
    }
}
