using System;

namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Linkages as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncLinkageDto
    {
        public int LinkageId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? SeasonIdSeasonId { get; set; }
    }
}
