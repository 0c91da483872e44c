namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Currencies as served by the sync endpoint.
    /// </summary>
    public class SyncCurrencyDto
    {
        public string CurrencyId { get; set; }
    }
}
