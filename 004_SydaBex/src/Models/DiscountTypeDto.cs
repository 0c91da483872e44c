/*
 * Plain data shape for a discount type: id, code, name, category code and enabled flag.
 */
namespace SydaBex.Models
{
    public class DiscountTypeDto
    {
        public string DiscountTypeId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string CategoryCode { get; set; }
        public bool IsEnabled { get; set; }
    }
}
