/*
 * Product image record keyed to a product by code. It holds full image and icon bytes, a default
 * flag, name, color code and modification time.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class ProductImageDto
    {
        public int ProductImageId { get; set; }
        public string ProductCode { get; set; }
        public byte[] ProductImage { get; set; }
        public byte[] ProductImageIcon { get; set; }
        public bool IsDefault { get; set; }
        public string Name { get; set; }
        public DateTime ModifyTime { get; set; }
        public string ColorCode { get; set; }
    }
}
