/*
 * Shape of a product attribute: an external identifier and a name.
 */
namespace SydaBex.Interfaces
{
    public interface IProductAttribute
    {
        string ExternalId { get; set; }
        string Name { get; set; }
    }
}
