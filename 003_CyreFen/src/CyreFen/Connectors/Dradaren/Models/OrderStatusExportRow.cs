using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Order status row, one per order action detail. Every field is text already formatted by the
    /// export, dates as dd/MM/yyyy HH:mm:ss.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class OrderStatusExportRow
    {
        [Index(0)]
        public string RowNumber { get; set; }
        [Index(1)]
        public string OrderId { get; set; }
        [Index(2)]
        public string OrderDate { get; set; }
        [Index(3)]
        public string OrderStatus { get; set; }
        [Index(4)]
        public string Qty { get; set; }
        [Index(5)]
        public string ConsegnaOrdinata { get; set; }
        [Index(6)]
        public string ConsegnaPrevista { get; set; }
        [Index(7)]
        public string EXT_ORD_ID { get; set; }
        [Index(8)]
        public string EXT_ORD_STATUS { get; set; }
        [Index(9)]
        public string EXT_ORD_STATUS_DATE { get; set; }
    }
}
