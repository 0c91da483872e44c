/*
 * Data carrier for a color, identified by numeric id, external id and code, with an optional color
 * group code.
 */
namespace SydaBex.Models
{
    public class ColorDto
    {
        public int ColorId { get; set; }
        public string ExternalId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string? ColorGrupCode { get; set; }
    }
}
