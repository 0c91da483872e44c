/*
 * Holds one DtoType value alongside a list of DTOs typed only as object.
 */
namespace CyreFen.Connectors.IposSync.Models
{
    public class UploadDto
    {
        public DtoType DtoType { get; set; }

        public List<object> Dtos { get; set; }
    }
}
