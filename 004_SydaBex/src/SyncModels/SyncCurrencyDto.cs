namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Currencies as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCurrencyDto
    {
        public string CurrencyId { get; set; }
    }
}
