/*
 * A store brand with its name, code and enabled flag.
 */
namespace SydaBex.Models
{
    public class StoreBrandDto
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public bool IsEnabled { get; set; }
    }
}
