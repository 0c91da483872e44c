/*
 * Describes one semicolon-separated, headerless line for CsvHelper, with each property fixed to
 * the column of its Index attribute. Values use the en-US culture, so decimals and floats take a
 * dot (10.5, not 10,5). Only TransmissionDate has an explicit pattern; the other date and time
 * columns are strings and are written exactly as set. Nullable columns become empty fields when
 * null, while non-nullable numbers always print, 0 when unset.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Sold movement row of the M13 headquarters file, one per receipt line. Times are text
    /// already formatted by the export as HH:mm.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class SellOutsExportRow
    {
        [Index(0)]
        public int Checked { get; set; }
        [Index(1)]
        public int PackageCount { get; set; }
        [Index(2)]
        public string StoreCode { get; set; }
        [Index(3)]
        public int ReceiptYear { get; set; }
        /// <summary>
        /// An int, so a year such as 2005 gives 5 and is written as 5 with no leading zero; two
        /// digits appear only from 10 upward.
        /// </summary>
        [Index(4)]
        public int ReceiptTwoDigitYear { get; set; }
        [Index(5)]
        public int ReceiptNumber { get; set; }
        /// <summary>
        /// Always day first, with a four-digit year and slashes, whatever the culture of the
        /// machine.
        /// </summary>
        [Index(6)]
        [Format("dd/MM/yyyy")]
        public DateTime TransmissionDate { get; set; }
        [Index(7)]
        public string TransmissionHour { get; set; }
        [Index(8)]
        public string CertifyTime { get; set; }
        [Index(9)]
        public string DocType { get; set; }
        [Index(10)]
        public string RefDoc { get; set; }
        [Index(11)]
        public string ReceiptTime { get; set; }
        [Index(12)]
        public string ProductCode { get; set; }
        [Index(13)]
        public decimal Qty { get; set; }
        [Index(14)]
        public decimal GrossUnitPriceVatIncluded { get; set; }
        [Index(15)]
        public decimal MovementValueVatExcluded { get; set; }
        /// <summary>
        /// Nullable, while VatRate below is not: an unset VatRate is still written as 0, but an
        /// unset ReceiptVatPercentage is written as an empty field.
        /// </summary>
        [Index(16)]
        public float? ReceiptVatPercentage { get; set; }
        [Index(17)]
        public float VatRate { get; set; }
        [Index(18)]
        public string Chiave { get; set; }
        /// <summary>
        /// ManualPrice is left empty when no manual price was set, whereas DirectorDiscount next to
        /// it always prints a number, 0 when unset.
        /// </summary>
        [Index(19)]
        public decimal? ManualPrice { get; set; }
        [Index(20)]
        public decimal DirectorDiscount { get; set; }
        [Index(21)]
        public string CustomerCode { get; set; }
        [Index(22)]
        public int Year2 { get; set; }
        [Index(23)]
        public string Company2 { get; set; }
        [Index(24)]
        public string ReceiptNumber2 { get; set; }
        [Index(25)]
        public int CustomerOrder { get; set; }
        [Index(26)]
        public int RowId { get; set; }
        [Index(27)]
        public decimal MovementValueIncludingRowDiscounts { get; set; }
        [Index(28)]
        public string TicketNumber { get; set; }
        [Index(29)]
        public string MovementId { get; set; }
        [Index(30)]
        public string WarehouseCode { get; set; }
        [Index(31)]
        public int TransactionNumber { get; set; }
        [Index(32)]
        public string DocumentTypeId { get; set; }
        [Index(33)]
        public string StoreId { get; set; }
        [Index(34)]
        public string OriginalReceiptNumber { get; set; }
        [Index(35)]
        public string OriginalReceiptYear { get; set; }
        [Index(36)]
        public string OriginalReceiptTime { get; set; }
        [Index(37)]
        public string OriginalReceiptVatTaxCode { get; set; }
        [Index(38)]
        public string PriceListId { get; set; }
        [Index(39)]
        public float? VatPercentageRate { get; set; }
        [Index(40)]
        public string PosReceiptYear { get; set; }
        [Index(41)]
        public string DocumentId { get; set; }
        /// <summary>
        /// An int flag, written as a number rather than as True or False.
        /// </summary>
        [Index(42)]
        public int IsDiscount { get; set; }
    }
}
