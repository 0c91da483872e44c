using System;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of ClinicalStatus as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncClinicalStatusDto
    {
        public int ClinicalStatusId { get; set; }
        public Guid? ContactIdContactId { get; set; }
        public DateTime ModifyTime { get; set; }
    }
}
