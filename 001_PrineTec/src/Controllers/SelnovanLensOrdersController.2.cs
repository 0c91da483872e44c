/*
 * Forwards a lens order, posted as a JSON string, to the Selnovan service and returns the job
 * outcome. The single POST action reads connection and account settings from request headers and
 * builds a SelnovanIOManager from them plus a configured connection string. It sends the job under
 * the caller's externalSystemJobId, then waits for the result with that same id. The result is
 * copied into JobResultDTO, or null is returned.
 */
using CyreFen;
using ZalleVel.MELRATRA;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;


namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class SelnovanLensOrdersController : ControllerBase
    {

        [HttpPost]
        public async Task<JobResultDTO> Post([FromBody] string json, string externalSystemJobId)
        {

            // The action has no try/catch, so this exception, and any thrown while sending or
            // reading the job, reaches the ASP.NET Core pipeline instead of becoming a 400.
            if (json == null)
                throw new Exception("Did not receive a valid order object");

            // Each header is converted to string. An absent header converts to null and is passed
            // to the manager unchanged, and a header sent more than once joins its values with
            // commas.
            var user = (string)Request.Headers["user"];
            var accessKeyId = (string)Request.Headers["accessKeyId"];
            var secretAccessKey = (string)Request.Headers["secretAccessKey"];
            var sendJobURL = (string)Request.Headers["sendJobURL"];
            var readJobResultURL = (string)Request.Headers["readJobResultURL"];
            var clientSupplierId = (string)Request.Headers["clientSupplierId"];
            var serialNumber = (string)Request.Headers["serialNumber"];
            var companyCode = (string)Request.Headers["companyCode"];
            var supplierId = (string)Request.Headers["supplierId"];
            var topicId = (string)Request.Headers["topicId"];

            var selnovanIOManager = new SelnovanIOManager(ConfigurationHelper.MELRATRAConnectionString, user, accessKeyId,
                secretAccessKey, sendJobURL, readJobResultURL, clientSupplierId, serialNumber, companyCode,
                supplierId, topicId);
            // The send must come before the read, because the read looks up the result by the same
            // externalSystemJobId that the send used.
            await selnovanIOManager.SendJobAsync(json, externalSystemJobId);
            // 180 is passed as the wait limit for the result. If no result arrives, the action
            // returns null, which ASP.NET Core sends as a 204 with no body by default.
            var result = await selnovanIOManager.ReadJobResultWithWaitAsync(externalSystemJobId, 180);
            if (result == null)
                return null;

            return new JobResultDTO
            {
                SelnovanOrderNumber = result.SelnovanOrderNumber,
                ElaboratedOn = result.ElaboratedOn,
                Status = result.Status,
                Error = result.Error,
                ExternalSystemJobId = result.ExternalSystemJobId,
                ReceiptHandle = result.ReceiptHandle

            };

        }
    }

    /// <summary>
    /// Response shape of the Post action, filled field by field from the manager's job result, with
    /// ExternalSystemJobId held as a nullable Guid.
    /// </summary>
    public class JobResultDTO
    {
        public string SelnovanOrderNumber { get; set; }
        public DateTime ElaboratedOn { get; set; }
        public string Status { get; set; }
        public string Error { get; set; }
        public string ReceiptHandle { get; set; }
        public Guid? ExternalSystemJobId { get; set; }
    }


}
