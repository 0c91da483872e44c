using Amazon.SimpleNotificationService;
using Amazon.SimpleNotificationService.Model;
using Amazon.SQS;
using Amazon.SQS.Model;
using Newtonsoft.Json;
using SydaBex.ObnoFen_Selnovan.Models;

namespace CyreFen
{
    /// <summary>
    /// Sends lens orders to Selnovan as jobs on its topic (sendJobURL, topicId) and reads their results from its queue
    /// (readJobResultURL), with the access key pair of the caller.
    /// </summary>
    public class SelnovanIOManager
    {
        private readonly AmazonSimpleNotificationServiceClient jobs;
        private readonly AmazonSQSClient results;
        private readonly string readJobResultURL, user, clientSupplierId, serialNumber, companyCode, supplierId, topicId;

        public SelnovanIOManager(string connectionString, string user, string accessKeyId, string secretAccessKey, string sendJobURL,
            string readJobResultURL, string clientSupplierId, string serialNumber, string companyCode, string supplierId, string topicId)
        {
            jobs = new AmazonSimpleNotificationServiceClient(accessKeyId, secretAccessKey, new AmazonSimpleNotificationServiceConfig { ServiceURL = sendJobURL });
            results = new AmazonSQSClient(accessKeyId, secretAccessKey, new AmazonSQSConfig { ServiceURL = readJobResultURL });
            this.readJobResultURL = readJobResultURL; this.user = user; this.clientSupplierId = clientSupplierId;
            this.serialNumber = serialNumber; this.companyCode = companyCode; this.supplierId = supplierId; this.topicId = topicId;
        }

        /// <summary>Publishes the order (json) as a job, with the ordering client's data and the caller's job id.</summary>
        public async Task SendJobAsync(string json, string externalSystemJobId)
        {
            var job = JsonConvert.SerializeObject(new { externalSystemJobId, user, clientSupplierId, serialNumber, companyCode, supplierId, order = json });
            await jobs.PublishAsync(new PublishRequest(topicId, job));
        }

        /// <summary>
        /// Waits up to the given seconds for the result of the job, takes it off the queue by its receipt handle and returns it;
        /// null if none came. Results of other jobs are left on the queue.
        /// </summary>
        public async Task<JobResult> ReadJobResultWithWaitAsync(string externalSystemJobId, int seconds)
        {
            Guid? jobId = Guid.TryParse(externalSystemJobId, out var id) ? id : null;
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                var wait = (int)Math.Min(20, (until - DateTime.Now).TotalSeconds);
                var received = await results.ReceiveMessageAsync(new ReceiveMessageRequest { QueueUrl = readJobResultURL, MaxNumberOfMessages = 10, WaitTimeSeconds = wait });
                foreach (var message in received.Messages)
                {
                    var result = JsonConvert.DeserializeObject<JobResult>(message.Body);
                    if (result.ExternalSystemJobId != jobId)
                        continue;
                    result.ReceiptHandle = message.ReceiptHandle;
                    await results.DeleteMessageAsync(readJobResultURL, message.ReceiptHandle);
                    return result;
                }
            }
            return null;
        }
    }
}
