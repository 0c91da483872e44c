using System;

namespace SydaBex.ObnoFen_Selnovan.Models
{
    public class JobResult
    {
        /// <summary>
        /// Not nullable, so it holds DateTime.MinValue unless assigned.
        /// </summary>
        public DateTime elaboratedOn { get; set; }
        public string selnovanOrderNumber { get; set; }
        public string status { get; set; }
        public string error { get; set; }
    }
}
