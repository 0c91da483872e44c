/*
 * Describes one row of the semicolon-separated E030 daily takings export for CsvHelper, with 46
 * positional columns covering document counts, first and last progressive numbers, gross, cash,
 * electronic and invoice amounts, counted tender, weather and the covered period. Unlike E020, it
 * has only the implicit parameterless constructor, so every column, keys included, is set through
 * properties. The day, period and average-time values are plain strings, so their text format is
 * whatever the caller puts in.
 */
using CsvHelper.Configuration.Attributes;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Daily takings row of the E030 file, one per company, store, revenue unit and cashier. The
    /// file has no header, so the columns are matched by Index only.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class E030_CorrispettiviRow
    {
        [Index(0)]
        public string COMPANY_CODE { get; set; }
        [Index(1)]
        public string STORE_CODE { get; set; }
        [Index(2)]
        public string REVENUE_UNIT_CODE { get; set; }
        /// <summary>
        /// EXCHANGE_RATE is a non-nullable decimal, so an unset rate is written as 0.
        /// </summary>
        [Index(3)]
        public decimal EXCHANGE_RATE { get; set; }
        /// <summary>
        /// The five QTY columns and the PROG_INI and PROG_FIN groups follow the same order:
        /// receipts, credit notes, invoice, credit invoices, EPOS.
        /// </summary>
        [Index(4)]
        public int QTY_RECEIPTS { get; set; }
        [Index(5)]
        public int QTY_CREDIT_NOTES { get; set; }
        [Index(6)]
        public int QTY_INVOICE { get; set; }
        [Index(7)]
        public int QTY_CREDIT_INVOICES { get; set; }
        [Index(8)]
        public int QTY_EPOS { get; set; }
        [Index(9)]
        public int PROG_INI_RECEIPTS { get; set; }
        [Index(10)]
        public int PROG_INI_CREDIT_NOTES { get; set; }
        [Index(11)]
        public int PROG_INI_INVOICE { get; set; }
        [Index(12)]
        public int PROG_INI_CREDIT_INVOICES { get; set; }
        [Index(13)]
        public int PROG_INI_EPOS { get; set; }
        [Index(14)]
        public int PROG_FIN_RECEIPTS { get; set; }
        [Index(15)]
        public int PROG_FIN_CREDIT_NOTES { get; set; }
        [Index(16)]
        public int PROG_FIN_INVOICE { get; set; }
        [Index(17)]
        public int PROG_FIN_CREDIT_INVOICES { get; set; }
        [Index(18)]
        public int PROG_FIN_EPOS { get; set; }
        [Index(19)]
        public string EXPORT_DAY { get; set; }
        [Index(20)]
        public string RECEPTIONIST_CODE { get; set; }
        [Index(21)]
        public decimal GROSS_SALES_AMOUNT { get; set; }
        [Index(22)]
        public decimal GROSS_CREDIT_AMOUNT { get; set; }
        /// <summary>
        /// The three TOTAL columns are separate properties that nothing here derives from their
        /// sales and credit parts, so whatever the caller assigns is written.
        /// </summary>
        [Index(23)]
        public decimal TOTAL_GROSS_AMOUNT { get; set; }
        [Index(24)]
        public decimal CASH_AMOUNT_SALES { get; set; }
        [Index(25)]
        public decimal CASH_AMOUNT_CREDIT { get; set; }
        [Index(26)]
        public decimal TOTAL_CASH_AMOUNT { get; set; }
        [Index(27)]
        public decimal ELECTRONIC_AMOUNT_SALES { get; set; }
        [Index(28)]
        public decimal ELECTRONIC_AMOUNT_CREDIT { get; set; }
        [Index(29)]
        public decimal TOTAL_ELECTRONIC_AMOUNT { get; set; }
        [Index(30)]
        public decimal INVOICE_AMOUNT { get; set; }
        [Index(31)]
        public decimal CREDIT_INVOICE_AMOUNT { get; set; }
        [Index(32)]
        public decimal TOTAL_DOC_AMOUNT { get; set; }
        [Index(33)]
        public decimal ROUNDING_ERROR { get; set; }
        [Index(34)]
        public decimal EXCLUDED_AMOUNT { get; set; }
        /// <summary>
        /// The counted-tender columns are decimal except CHECK_COUNT, which is an int and so
        /// carries no decimal part.
        /// </summary>
        [Index(35)]
        public decimal CASH_TOTAL_COUNT { get; set; }
        [Index(36)]
        public decimal FOREIGN_CURRENCY_COUNT { get; set; }
        [Index(37)]
        public decimal CASH_TOTAL_DEVIATION_COUNT { get; set; }
        [Index(38)]
        public decimal BANCOMAT_COUNT { get; set; }
        [Index(39)]
        public decimal BANK_CARD_COUNT { get; set; }
        [Index(40)]
        public int CHECK_COUNT { get; set; }
        /// <summary>
        /// WEATHER_CONDITION and TEMPERATURE are ints and are written as 0 when not set.
        /// </summary>
        [Index(41)]
        public int WEATHER_CONDITION { get; set; }
        [Index(42)]
        public int TEMPERATURE { get; set; }
        [Index(43)]
        public string AVERAGE_CREATION_DOC_TIME { get; set; }
        /// <summary>
        /// PERIOD_FROM and PERIOD_TO are the last two columns, at positions 44 and 45.
        /// </summary>
        [Index(44)]
        public string PERIOD_FROM { get; set; }
        [Index(45)]
        public string PERIOD_TO { get; set; }
    }
}
