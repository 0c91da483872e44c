namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Compositions as served by the sync endpoint.
    /// </summary>
    public class SyncCompositionDto
    {
        public int CompositionId { get; set; }
        public string Name { get; set; }
        public string EnglishName { get; set; }
    }
}
