namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CurrenciesRates as served by the sync endpoint.
    /// </summary>
    public class SyncCurrenciesRateDto
    {
        public int CurrenciesRateId { get; set; }
    }
}
