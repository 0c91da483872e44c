/*
 * Plain code-and-name pair with no behavior of its own.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class GenericAttributeDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
