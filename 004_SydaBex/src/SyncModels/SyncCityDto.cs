namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Cities as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCityDto
    {
        public int CityId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string RegionCode { get; set; }
        public int? CountryIdCountryId { get; set; }
    }
}
