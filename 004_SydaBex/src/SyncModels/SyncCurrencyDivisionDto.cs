namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CurrencyDivisions as served by the sync endpoint.
    /// </summary>
    public class SyncCurrencyDivisionDto
    {
        public int CurrencyDivisionId { get; set; }
    }
}
