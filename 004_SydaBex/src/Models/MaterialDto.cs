/*
 * Code-and-name pair that MaterialService maps to and from Materials entities.
 */
namespace SydaBex.Models
{
    public class MaterialDto
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
