namespace SydaBex.Models.InterfaceModels
{
    /// <summary>
    /// Modification-time window for list queries. State, Storeid and Top narrow the
    /// notification list.
    /// </summary>
    public class DateListFilter
    {
        public DateTime? FromDate;
        public DateTime? ToDate;
        public string State;
        public int? Storeid;
        public int? Top;
    }
}
