/*
 * One page of cluster details, with paging flags, total count and next-page URL.
 */
namespace CyreFen
{
    public class ContactClusterDetailsList
    {
        public string nextRecordsUrl { get; set; }
        public bool done { get; set; }
        public int totalSize { get; set; }
        public ContactClusterDetailRecord[] records { get; set; }
    }
}
