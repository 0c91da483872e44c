/*
 * Data carrier linking a store to a price list over an optional start and end date; store and
 * price list each appear by id and by code, all nullable except Notes.
 */
using System;

namespace SydaBex.Models
{
    public class B2CPriceListDto
    {
        public string? ExternalId { get; set; }
        public int? StoreId { get; set; }
        public string? StoreCode { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? PriceListId { get; set; }
        public string? PriceListCode { get; set; }
        public string Notes { get; set; }
    }
}
