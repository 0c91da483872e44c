namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of DiscountCauses as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncDiscountCauseDto
    {
        public int DiscountCauseId { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public int? CountryIdCountryId { get; set; }
        public decimal MaxDiscount { get; set; }
        public bool IsFixedDiscount { get; set; }
        public decimal? MaxValoricDiscount { get; set; }
        public string Code { get; set; }
        public string DiscountType { get; set; }
        public bool ApplyOnlyOnRegularPrices { get; set; }
    }
}
