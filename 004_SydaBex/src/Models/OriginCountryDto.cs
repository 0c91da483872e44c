/*
 * Code-and-name pair for an origin country.
 */
namespace SydaBex.Models
{
    public class OriginCountryDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
