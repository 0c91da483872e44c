namespace SydaBex.SyncModels
{
    /// <summary>
    /// Row of Banks as served by the sync endpoint; references are given by their key.
    /// </summary>
    public class SyncBankDto
    {
        public int BankId { get; set; }
        public int? CountryIdCountryId { get; set; }
    }
}
