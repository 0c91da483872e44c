/*
 * Maps a headerless, semicolon-delimited sales record of seventeen positional columns through
 * CsvHelper attributes. Quantity, UnitPrice, TotalAmount and TaxAmount are decimals converted with
 * en-US rules, so a value like 12.50 must use a point, not a comma, as its decimal separator.
 * InternalRef must hold a valid GUID.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class VenditeExportRow
    {
        [Index(0)]
        public Guid InternalRef { get; set; }
        [Index(1)]
        public string TransactionDate { get; set; }
        [Index(2)]
        public string StoreCode { get; set; }
        /// <summary>
        /// A byte limits POS numbers to 0 through 255, and anything larger fails conversion.
        /// </summary>
        [Index(3)]
        public byte POSNumber { get; set; }
        [Index(4)]
        public string CustomerCode { get; set; }
        [Index(5)]
        public string ProductCode { get; set; }
        [Index(6)]
        public string Sign { get; set; }
        [Index(7)]
        public decimal Quantity { get; set; }
        [Index(8)]
        public decimal UnitPrice { get; set; }
        [Index(9)]
        public decimal TotalAmount { get; set; }
        [Index(10)]
        public decimal TaxAmount { get; set; }
        [Index(11)]
        public string Currency { get; set; }
        [Index(12)]
        public int Operator { get; set; }
        [Index(13)]
        public string LoyaltyCustomerCode { get; set; }
		[Index(14)]
		public string SAPStoreCode { get; set; }
		[Index(15)]
		public int TicketNumberRow { get; set; }
		[Index(16)]
		public int TicketNumberStatus { get; set; }
	}
}
