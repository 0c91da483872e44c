/*
 * Describes one row of the semicolon-separated E035 export for CsvHelper: 56 positional columns
 * grouped for the invoiced customer, the document, its counterpart, the origin document, the
 * customer exemption and the DETRACT_SR reference, ending with CN_TYPE_USE_APPROVATION. The
 * constructor sets only the document company and store codes, and every other column is filled
 * through its property. Two extra name properties are marked Ignore, so they hold data in memory
 * but never become columns themselves.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Invoiced-customer document row of the E035 file: customer, document, origin document and
    /// exemption data. The file has no header, so the columns are matched by Index only.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class E035_CorrispFattClienteRow
    {
        /// <summary>
        /// The two arguments land at columns 18 and 19, not at the start of the row.
        /// </summary>
        public E035_CorrispFattClienteRow(string docCompanyCode, string docStoreCode)
        {
            DOC_COMPANY_CODE = docCompanyCode;
            DOC_STORE_CODE = docStoreCode;
        }

        /// <summary>
        /// With no header, column order comes only from Index, so inserting a column means
        /// renumbering everything after it.
        /// </summary>
        [Index(0)]
        public string CUST_COMPANY_NAME { get; set; }
        [Index(1)]
        public string CUST_RAGIONE_SOCIALE_COGNOME { get; set; }
        [Index(2)]
        public string CUST_RAGIONE_SOCIALE_NOME { get; set; }
        [Index(3)]
        public string CUST_COUNTRY_CODE { get; set; }
        [Index(4)]
        public string CUST_CAP_CODE { get; set; }
        [Index(5)]
        public string CUST_PROVINCE_CODE { get; set; }
        [Index(6)]
        public string CUST_TOWN_CODE { get; set; }
        [Index(7)]
        public string CUST_ADDRESS { get; set; }
        [Index(8)]
        public string CUST_COUNTRY_DESCRIPTION { get; set; }
        [Index(9)]
        public string CUST_VAT_NUMBER { get; set; }
        [Index(10)]
        public string CUST_TAX_FISCAL_CODE { get; set; }
        [Index(11)]
        public string CUST_CODE { get; set; }
        [Index(12)]
        public string CUST_VAT_COUNTRY_CODE { get; set; }
        [Index(13)]
        public string CUST_NOTES { get; set; }
        [Index(14)]
        public string CUST_LEGACY_FISCAL_CODE { get; set; }
        [Index(15)]
        public string CUST_EORI { get; set; }
        [Index(16)]
        public string DOC_TYPE_CODE { get; set; }
        /// <summary>
        /// DOC_PROG_NUMBER is a plain int, so an unset number is written as 0, while the origin and
        /// exemption numbers are int? and can be left empty.
        /// </summary>
        [Index(17)]
        public int DOC_PROG_NUMBER { get; set; }
        [Index(18)]
        public string DOC_COMPANY_CODE { get; set; }
        [Index(19)]
        public string DOC_STORE_CODE { get; set; }
        [Index(20)]
        public string DOC_REVENUE_UNIT_CODE { get; set; }
        /// <summary>
        /// Nullable, so an unset rate is written as an empty field rather than 0.
        /// </summary>
        [Index(21)]
        public decimal? DOC_EXCH_RATE { get; set; }
        /// <summary>
        /// Written as the date with a zero time, e.g. 2024-03-07 00:00:00.000.
        /// </summary>
        [Index(22)]
        [Format("yyyy-MM-dd 00:00:00.000")]
        public DateTime? DOC_EXCH_RATE_VAL_DATE { get; set; }
        /// <summary>
        /// DOC_TIME and ORIGIN_DOC_TIME are strings, so their layout is set by whoever assigns
        /// them.
        /// </summary>
        [Index(23)]
        public string DOC_TIME { get; set; }
        [Index(24)]
        public string DOC_POTENTIAL_EXEMPTION_CODE { get; set; }
        [Index(25)]
        public decimal? DOC_EUR_ROUNDING_VALUE { get; set; }
        [Index(26)]
        public string DOC_DIVISION_ID { get; set; }
        [Index(27)]
        public string DOC_CATEGORY_ID { get; set; }
        [Index(28)]
        public string DOC_OPER_CODE { get; set; }
        [Index(29)]
        public string DOC_COUNTERPART_CODE { get; set; }
        [Index(30)]
        public string DOC_COUNTERPART_VAT_NUMBER { get; set; }
        [Index(31)]
        public string DOC_COUNTERPART_TAX_FISCAL_CODE { get; set; }
        [Index(32)]
        public string SALE_NATURE_CODE { get; set; }
        [Index(33)]
        public string DOC_NOTE { get; set; }
        [Index(34)]
        public string SENDING_TYPE { get; set; }
        [Index(35)]
        public string ORIGIN_DOC_TYPE_CODE { get; set; }
        [Index(36)]
        public int? ORIGIN_DOC_PROG_NUMBER { get; set; }
        [Index(37)]
        public string ORIGIN_DOC_COMPANY_CODE { get; set; }
        [Index(38)]
        public string ORIGIN_DOC_STORE_CODE { get; set; }
        /// <summary>
        /// ORIGIN_DOC_YEAR, SALES_YEAR and CUST_EXEMPT_YEAR are int?, so a row with no origin
        /// document or exemption can leave them empty.
        /// </summary>
        [Index(39)]
        public int? ORIGIN_DOC_YEAR { get; set; }
        [Index(40)]
        public int? SALES_YEAR { get; set; }
        [Index(41)]
        public string ORIGIN_DOC_POTENTIAL_EXEMPTION_CODE { get; set; }
        [Index(42)]
        public string ORIGIN_DOC_TIME { get; set; }
        [Index(43)]
        public string CUST_EXEMPT_COUNTRY_CODE { get; set; }
        [Index(44)]
        public int? CUST_EXEMPT_YEAR { get; set; }
        [Index(45)]
        public int? CUST_EXEMPT_PROG_NUMBER { get; set; }
        [Index(46)]
        public string CUST_EXEMPT_CODE { get; set; }
        [Index(47)]
        public string EXPORT_UNDERWRITING_CODE { get; set; }
        [Index(48)]
        public string DOC_JWL_RETURN_MODE_ID { get; set; }
        /// <summary>
        /// The DETRACT_SR group, at positions 49 to 54, mixes int? and string columns, so unset
        /// years, numbers and codes all produce empty fields.
        /// </summary>
        [Index(49)]
        public int? DETRACT_SR_YEAR { get; set; }
        [Index(50)]
        public string DETRACT_SR_COMPANY_CODE { get; set; }
        [Index(51)]
        public string DETRACT_SR_STORE_CODE { get; set; }
        [Index(52)]
        public string DETRACT_SR_DOC_TYPE_CODE { get; set; }
        [Index(53)]
        public int? DETRACT_SR_PROG_NUMBER { get; set; }
        [Index(54)]
        public string DETRACT_SR_POTEN_EXEMPT_CODE { get; set; }
        [Index(55)]
        public string CN_TYPE_USE_APPROVATION { get; set; }

        /// <summary>
        /// Customer last name and first name as the stored procedure returns them; the export
        /// copies them into CUST_RAGIONE_SOCIALE_COGNOME and CUST_RAGIONE_SOCIALE_NOME.
        /// </summary>
        [Ignore]
        public string CUST_LAST_NAME { get; set; }
        /// <summary>
        /// Ignore keeps CsvHelper from writing this property, so the column count stays at 56
        /// whatever it holds.
        /// </summary>
        [Ignore]
        public string CUST_NAME { get; set; }
    }
}
