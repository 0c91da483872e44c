namespace CyreFen
{
    /// <summary>
    /// The header of one accounting registration for the ERP export, with its entry lines.
    /// </summary>
    public class SapAccountantRegistrationHeader
    {
        public int AccountantRegistrationId { get; set; }
        public DateTime DocumentDate { get; set; }
        public string CurrencyId { get; set; }
        public string StoreCode { get; set; }
        public List<SapAccountantRegistrationRow> Rows { get; set; }
    }
}
