/*
 * Product container header with store and delivery store codes, a state string, creation and
 * modification times, and its detail lines.
 */
using ZalleVel.MELRATRA;
namespace SydaBex.Models
{
    public class ProductContainerDto
    {
        public Guid ProductContainerId { get; set; }
        public string? ProductContainerName { get; set; }
        public string? StoreCode { get; set; }
        public string? DeliveryStoreCode { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime? ModifyTime { get; set; }
        public string? ProductContainerState { get; set; }
        /// <summary>
        /// The detail list is nullable and not created here, so it is null unless assigned.
        /// </summary>
        public List<ProductContainerDetailDto>? ProductContainerDetails { get; set; }
    }
}
