using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Stock row of the M10 file, one per company, store and product. The file has no header, so
    /// the columns are matched by Index only.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class M10_GiacenzaRow
    {
        public M10_GiacenzaRow(string companyCode, string store, string product, decimal quantity, string unitOfMeasure, int isErased)
        {
            COMPANY_CODE = companyCode;
            STORE = store;
            PRODUCT = product;
            QUANTITY = quantity;
            UNIT_OF_MEASURE = unitOfMeasure;
            IS_ERASED = isErased;
        }

        /// <summary>
        /// Written as the date with a zero time, e.g. 2024-03-07 00:00:00.000.
        /// </summary>
        [Index(0)]
        [Format("yyyy-MM-dd 00:00:00.000")]
        public DateTime? DATE { get; set; }
        [Index(1)]
        public string COMPANY_CODE { get; set; }
        [Index(2)]
        public string STORE { get; set; }
        [Index(3)]
        public string PRODUCT { get; set; }
        [Index(4)]
        public decimal QUANTITY { get; set; }
        [Index(5)]
        public string UNIT_OF_MEASURE { get; set; }
        [Index(6)]
        public int IS_ERASED { get; set; }
    }
}
