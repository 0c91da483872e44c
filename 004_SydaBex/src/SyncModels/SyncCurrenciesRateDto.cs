namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CurrenciesRates as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCurrenciesRateDto
    {
        public int CurrenciesRateId { get; set; }
    }
}
