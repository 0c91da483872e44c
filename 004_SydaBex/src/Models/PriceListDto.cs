/*
 * Header of a price list: numeric id, optional external id, name, type, code, currency id, a
 * VAT-inclusion flag and an optional priority.
 */
using ZalleVel.MELRATRA;

namespace SydaBex.Models
{
    public class PriceListDto
    {
        public int PriceListId { get; set; }
        public string? ExternalId { get; set; }
        public string Name { get; set; }
        public string PriceListType { get; set; }
        public DateTime CreateTime { get; set; }
        public string Code { get; set; }
        public string CurrencyId { get; set; }
        public bool isVatIncluded { get; set; }
        /// <summary>
        /// Priority is nullable, so a list can carry no priority at all.
        /// </summary>
        public int? Priority { get; set; }
    }
}
