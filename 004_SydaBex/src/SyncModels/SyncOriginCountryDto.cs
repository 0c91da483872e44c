namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of OriginCountries as served by the sync endpoint.
    /// </summary>
    public class SyncOriginCountryDto
    {
        public int OriginCountryId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
