/*
 * Reads and writes contact clusters, keyed by their string Code, together with their per-contact
 * detail rows. Reads map each cluster and all its details into a ContactClustersDto. A lookup by
 * contact goes through the detail rows to the clusters they point to. Writes find the cluster by
 * ContactClustersId or Code, copy the header fields, update or add one detail per contact and
 * commit once at the end; the list call repeats this for each cluster.
 */
using ZalleVel.MELRATRA;
using DevExpress.Xpo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SydaBex.Interfaces;
using SydaBex.Models;
using SydaBex.Models.InterfaceModels;
using DevExpress.Xpo.DB.Helpers;

namespace SydaBex.Services
{
    public class ContactClusterService : BaseService, ICruService<ContactClustersDto, string, DateListFilter>
    {
        public ContactClusterService(UnitOfWork unitOfWork) : base(unitOfWork) { }

        /// <summary>
        /// Treats the id as the cluster Code, not ContactClusterId, and throws when no cluster has
        /// that Code.
        /// </summary>
        public async Task<ContactClustersDto> GetAsync(string id)
        {
            var contactCluster = await unitOfWork.Query<ContactClusters>().FirstOrDefaultAsync(x => x.Code == id);

            if (contactCluster == null)
            {
                throw new Exception("Contact Cluster not found");
            }
            return MapXpoToDto(contactCluster);
        }

        /// <summary>
        /// Runs synchronously and yields one dto per matching detail row without removing repeats,
        /// so a cluster linked to the contact by two detail rows appears twice.
        /// </summary>
        public List<ContactClustersDto> GetByContactId(Guid contactId){
            var contactClusters = unitOfWork.Query<ContactClusterDetails>()
                .Where(x => x.ContactId.ContactId == contactId)
                .Select(x => x.ContactClusterId)
                .Select((x) => MapXpoToDto(x)).ToList();
            return contactClusters;
        }
        public async Task<List<ContactClustersDto>> GetListAsync(DateListFilter filter)
        {
            var contactClusters = (await unitOfWork.Query<ContactClusters>().ToListAsync()).Select(x =>
            {
                return MapXpoToDto(x);
            }).ToList();

            return contactClusters;
        }

        /// <summary>
        /// Throws when a detail has no contact, or when a detail's LastUpdateTime is null.
        /// A cluster without a category maps to the default category value.
        /// </summary>
        private ContactClustersDto MapXpoToDto(ContactClusters contactClusterXpo)
        {
            var contactClusterDto = new ContactClustersDto()
            {
                ContactClustersId = contactClusterXpo.ContactClusterId,
                Code = contactClusterXpo.Code,
                Notes = contactClusterXpo.Notes,
                IsActive = contactClusterXpo.IsActive,
                Name = contactClusterXpo.Name,
                ClusterCategory = contactClusterXpo.ClusterCategoryId?.ClusterCategoryId ?? default,
                ContactClusterDetails = contactClusterXpo.ContactClusterDetailsCollection
                    .Select(detail => new ContactClusterDetailsDto
                    {
                        ContactExternalId = detail.ContactExternalCode,
                        ContactId = detail.ContactId.ContactId,
                        IsEnabled = detail.IsEnabled,
                        LastUpdateTime = detail.LastUpdateTime.Value,
                    }).ToList(),
            };
            return contactClusterDto;
        }

        public async Task<ContactClustersDto> CreateUpdateAsync(ContactClustersDto contactClusterDto)
        {
            if (contactClusterDto == null)
            {
                throw new ArgumentException("ContactClusterDto cannot be null");
            }

            // Only a null or empty Code is rejected; a Code made only of whitespace passes.
            if (String.IsNullOrEmpty(contactClusterDto.Code)){
                throw new Exception($"Cluster Code is mandatory");
            }
            ContactClusters? contactClusterXpo = null;

            // A given ContactClustersId must exist or the call throws. Otherwise the cluster is
            // looked up by Code, which is always non-null at this point, and a new cluster is
            // created when none matches.
            if (contactClusterDto.ContactClustersId != null)
            {
                contactClusterXpo = await unitOfWork.Query<ContactClusters>().FirstOrDefaultAsync(x => x.ContactClusterId == contactClusterDto.ContactClustersId);
                if(contactClusterXpo == null){
                     throw new Exception("The ContactCluster with the specified ContactClusterId does not exist");
                }
            }else if(contactClusterDto.Code != null)
            {
                contactClusterXpo = await unitOfWork.Query<ContactClusters>().FirstOrDefaultAsync(x => x.Code == contactClusterDto.Code);
            }

            if (contactClusterXpo == null){
                contactClusterXpo = new ContactClusters(unitOfWork);
            }

            // ClusterCategory from the dto is not written, so an existing cluster keeps its stored
            // category and a new one has none.
            contactClusterXpo.Code = contactClusterDto.Code;
            contactClusterXpo.Name = contactClusterDto.Name;
            contactClusterXpo.Notes = contactClusterDto.Notes;
            contactClusterXpo.IsActive = contactClusterDto.IsActive;
            // Details are matched to existing rows by contact. Existing details whose contact is
            // not in the dto are kept unchanged. An unknown ContactId throws here, before the
            // commit below is reached.
            foreach (var detailDto in contactClusterDto.ContactClusterDetails)
            {
                var contact = unitOfWork.GetObjectByKey<Contacts>(detailDto.ContactId);
                if (contact == null)
                {
                    throw new Exception($"ContactId: '{detailDto.ContactId}' not found in IPOS!");
                }
                var detail =
                    contactClusterXpo.ContactClusterDetailsCollection.FirstOrDefault(x =>
                        x.ContactId.ContactId == contact.ContactId);
                if (detail == null)
                {
                    detail = new ContactClusterDetails(unitOfWork);
                }
                detail.ContactId = contact;
                detail.ContactExternalCode = detailDto.ContactExternalId;
                detail.IsEnabled = detailDto.IsEnabled;
                detail.LastUpdateTime = detailDto.LastUpdateTime;
                contactClusterXpo.ContactClusterDetailsCollection.Add(detail);
            }
            
            // This single commit covers the header and every detail row set above.
            await unitOfWork.CommitChangesAsync();
            return contactClusterDto;
        }

        /// <summary>
        /// Processes clusters in order, and each one commits on its own. If one throws, the
        /// clusters before it stay saved and later ones are not attempted.
        /// </summary>
        public async Task CreateOrUpdateList(IList<ContactClustersDto> contactClustersDto)
        {
            foreach (var contactClusterDto in contactClustersDto)
            {
                await CreateUpdateAsync(contactClusterDto);
            }
        }
    }
}
