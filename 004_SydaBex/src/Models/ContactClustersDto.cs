/*
 * A contact cluster header with a name, code, active flag and numeric category, holding detail
 * rows. Each detail row ties the cluster to one contact by Guid and external id, and carries an
 * enabled flag plus transfer and update times.
 */
namespace SydaBex.Models
{
    public class ContactClusterDetailsDto
    {
        public int ContactClusterId { get; set; }
        public string ExternalId { get; set; }
        public string Code { get; set; }
        public Guid ContactId { get; set; }
        public string ContactExternalId { get; set; }
        public bool IsEnabled { get; set; }
        public DateTime TransferTime { get; set; }
        public DateTime LastUpdateTime { get; set; }
    }

    public class ContactClustersDto
    {
        public int? ContactClustersId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string? Notes { get; set; }
        public bool IsActive { get; set; }
        public int ClusterCategory { get; set; }
        /// <summary>
        /// Has no initializer, so the list is null unless it is set.
        /// </summary>
        public List<ContactClusterDetailsDto> ContactClusterDetails { get; set; }
    }
}
