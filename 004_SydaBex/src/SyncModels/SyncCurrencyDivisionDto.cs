namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of CurrencyDivisions as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncCurrencyDivisionDto
    {
        public int CurrencyDivisionId { get; set; }
    }
}
