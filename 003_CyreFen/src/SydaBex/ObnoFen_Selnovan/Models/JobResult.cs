/*
 * Plain data holder for a job outcome: timestamp, order number, status, error text and two
 * identifiers.
 */
using System;

namespace SydaBex.ObnoFen_Selnovan.Models
{
    public class JobResult
    {
        public DateTime ElaboratedOn { get; set; }
        public string SelnovanOrderNumber { get; set; }
        public string Status { get; set; }
        public string Error { get; set; }
        /// <summary>
        /// Nullable, so a result may carry no external job id.
        /// </summary>
        public Guid? ExternalSystemJobId { get; set; }
        public string ReceiptHandle { get; set; }
    }
}
