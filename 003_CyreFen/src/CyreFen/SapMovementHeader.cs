namespace CyreFen
{
    /// <summary>
    /// The header of one stock movement document for the ERP export, with its lines.
    /// </summary>
    public class SapMovementHeader
    {
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public DateTime RegistrationDate { get; set; }
        public List<SapMovementRow> Rows { get; set; }
    }
}
