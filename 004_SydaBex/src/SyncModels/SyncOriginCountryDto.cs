namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of OriginCountries as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncOriginCountryDto
    {
        public int OriginCountryId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
