/*
 * Wraps an array of cluster records, null until assigned.
 */
namespace CyreFen
{
    public class ContactClusterList
    {
        public ContactClusterRecord[] records { get; set; }
    }
}
