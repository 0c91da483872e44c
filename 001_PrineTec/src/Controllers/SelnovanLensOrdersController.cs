/*
 * Forwards a lens order, received as a JSON string, to an external job service through
 * SelnovanIOManager, then waits for that job's result before replying. The manager's endpoints and
 * access keys are read from HTTP headers on every request, while the MELRATRA connection string
 * comes from ConfigurationHelper. The send must finish before the result is polled, and both steps
 * are keyed by externalSystemJobId.
 */
using DevExpress.Xpo;
using CyreFen;
using ZalleVel.MELRATRA;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using System;
using System.Threading.Tasks;

namespace PrineTec.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [AllowAnonymous]
    public class SelnovanLensOrdersController : ControllerBase
    {
        [HttpPost]
        public async Task<JobResultDTO> Post([FromBody]string json, string externalSystemJobId)
        {
            if (json == null)
            {
                // There is no try/catch in this action, so this exception and any thrown by the
                // manager propagate to the host rather than being turned into a 400 result.
                throw new Exception("Did not receive a valid order object");
            }

            // A missing header converts to a null string, and null values are passed on to the
            // manager unchanged.
            string user = Request.Headers["user"];
            string accessKeyId = Request.Headers["accessKeyId"];
            string secretAccessKey = Request.Headers["secretAccessKey"];
            string sendJobURL = Request.Headers["sendJobURL"];
            string readJobResultURL = Request.Headers["readJobResultURL"];
            string clientSupplierId = Request.Headers["clientSupplierId"];
            string serialNumber = Request.Headers["serialNumber"];
            string companyCode = Request.Headers["companyCode"];
            string supplierId = Request.Headers["supplierId"];
            string topicId = Request.Headers["topicId"];

            SelnovanIOManager selnovanIOManager = new SelnovanIOManager(ConfigurationHelper.MELRATRAConnectionString, user, accessKeyId, secretAccessKey, sendJobURL, readJobResultURL,
                    clientSupplierId, serialNumber, companyCode, supplierId, topicId);
            await selnovanIOManager.SendJobAsync(json, externalSystemJobId);

            // Waits for the job result with a limit of 180. If no job comes back, the action
            // returns null, which ASP.NET Core sends as 204 No Content by default.
            var job = await selnovanIOManager.ReadJobResultWithWaitAsync(externalSystemJobId, 180);
            if(job == null)
            {
                return null;
            }
            // Copies six fields from the job into a fresh DTO, so the response carries only these
            // values.
            return new JobResultDTO()
            {
                SelnovanOrderNumber = job.SelnovanOrderNumber,
                ElaboratedOn = job.ElaboratedOn,
                Status = job.Status,
                Error = job.Error,
                ExternalSystemJobId = job.ExternalSystemJobId,
                ReceiptHandle = job.ReceiptHandle
            };
        }



    }

    /// <summary>
    /// The response shape for the order endpoint. ExternalSystemJobId is typed as a nullable Guid,
    /// while the request's externalSystemJobId is a string.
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
