/*
 * Maps one headerless, semicolon-delimited CSV record of twenty positional columns to properties
 * through CsvHelper attributes, with en-US culture for conversion. Most columns stay strings, so
 * amounts, dates and quantities pass through as raw text. Only WORKSTATION, EXTERNALKEY and
 * ROWNUMBER are converted, and a field that doesn't parse to its type fails the read.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class ScontrinatoExportRow
    {
        [Index(0)]
        public string RELATEDTRANSACTIONCODE { get; set; }
        [Index(1)]
        public string TRANSACTIONNUMBER { get; set; }
        [Index(2)]
        public string ACCOUNTNUMBER { get; set; }
        /// <summary>
        /// A byte holds only 0 to 255, so a workstation value such as 300 fails conversion.
        /// </summary>
        [Index(3)]
        public byte WORKSTATION { get; set; }
        [Index(4)]
        public string TRANSACTIONDATE { get; set; }
        [Index(5)]
        public string LOYALTYCARDNUMBER { get; set; }
        [Index(6)]
        public string TOTALAMOUNT { get; set; }
        [Index(7)]
        public string DISCOUNTAMOUNT { get; set; }
        [Index(8)]
        public string QUANTITY { get; set; }
        [Index(9)]
        public string EMPLOYEENUMBER { get; set; }
        [Index(10)]
        public Guid EXTERNALKEY { get; set; }
        [Index(11)]
        public string LEGACYCODE { get; set; }
        [Index(12)]
        public int ROWNUMBER { get; set; }
        [Index(13)]
        public string PRODUCTCODE { get; set; }
        [Index(14)]
        public string REASONCODE { get; set; }
        [Index(15)]
        public string REASONDESCRIPTION { get; set; }
        [Index(16)]
        public string AMOUNT { get; set; }
		/// <summary>
		/// This is its own column, apart from QUANTITY at index 8; the Index attribute, not
		/// declaration order, fixes each position.
		/// </summary>
		[Index(17)]
		public string QUANTITY2 { get; set; }
		[Index(18)]
		public string CURRENCY { get; set; }
		[Index(19)]
		public string DISCOUNTAMOUNT2 { get; set; }
	}
}
