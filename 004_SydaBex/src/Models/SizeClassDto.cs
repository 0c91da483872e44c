/*
 * A size class given by its external id and name.
 */
using ZalleVel.IPOS;

namespace SydaBex.Models
{
    public class SizeClassDto
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
    }
}
