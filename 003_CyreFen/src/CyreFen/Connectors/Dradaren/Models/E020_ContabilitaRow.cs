/*
 * Describes one row of the semicolon-separated E020 accounting export for CsvHelper, with 41
 * positional columns running from the company and store codes through yearly, payment, VAT,
 * lottery, tourist, cooperative, warranty, raffle, voucher and joint-venture values. The
 * class-level attributes fix the format for every column: semicolons, en-US number formatting and
 * no header line. The constructor fills the two leading key columns, and the remaining properties
 * are set afterwards, so any left unset are written as their type's default.
 */
using CsvHelper.Configuration.Attributes;
using System;

namespace CyreFen.Connectors.Dradaren.Models
{
    /// <summary>
    /// Accounting row of the E020 file, one per company, store and revenue unit. The file has no
    /// header, so the columns are matched by Index only.
    /// </summary>
    [Delimiter(";")]
    [CultureInfo("en-US")]
    [HasHeaderRecord(false)]
    public class E020_ContabilitaRow
    {
        /// <summary>
        /// There is no parameterless constructor, so every row must be created with its company and
        /// store codes.
        /// </summary>
        public E020_ContabilitaRow(string companyCode, string storeCode)
        {
            COMPANY_CODE = companyCode;
            STORE_CODE = storeCode;
        }

        /// <summary>
        /// Index gives the zero-based column position, and since there is no header, reordering or
        /// renumbering these values changes the file layout.
        /// </summary>
        [Index(0)]
        public string COMPANY_CODE { get; set; }
        [Index(1)]
        public string STORE_CODE { get; set; }
        /// <summary>
        /// ACCOUNTING_YEAR is an int and is written as 0 if the caller never sets it.
        /// </summary>
        [Index(2)]
        public int ACCOUNTING_YEAR { get; set; }
        /// <summary>
        /// Left-padded with zeros to 15 characters by the export.
        /// </summary>
        [Index(3)]
        public string REVENUE_UNIT_CODE { get; set; }
        /// <summary>
        /// Decimals are formatted with the en-US culture, so a period is the decimal separator
        /// whatever the machine's culture, and 1234.5 is written as 1234.5.
        /// </summary>
        [Index(4)]
        public decimal EUR_PAYMENTS_AMOUNT { get; set; }
        [Index(5)]
        public decimal PAID_VAT_AMOUNT { get; set; }
        [Index(6)]
        public decimal EXCLUDED_AMOUNT { get; set; }
        [Index(7)]
        public decimal NON_TAXABLE_AMOUNT { get; set; }
        [Index(8)]
        public decimal NET_VENDOR_AMOUNT { get; set; }
        [Index(9)]
        public decimal NO_REVOCABLE_VOUCHER_AMOUNT { get; set; }
        [Index(10)]
        public decimal BUSINESS_DISCOUNT_AMOUNT { get; set; }
        [Index(11)]
        public decimal PAID_ON_ACCOUNT_DEPOSIT_AMOUNT { get; set; }
        [Index(12)]
        public decimal PAID_ON_ACCOUNT_WITHDRAWAL_AMOUNT { get; set; }
        /// <summary>
        /// Strings left null, such as VAT_REDUCTION_MECHANISM, are written as empty fields between
        /// the semicolons.
        /// </summary>
        [Index(13)]
        public string VAT_REDUCTION_MECHANISM { get; set; }
        [Index(14)]
        public decimal NON_VAT_CUT_OFF_EUR_AMOUNT { get; set; }
        [Index(15)]
        public decimal LOTTERY_WINNING_EUR_AMOUNT { get; set; }
        [Index(16)]
        public decimal LOTTERY_WINNING_AMOUNT { get; set; }
        [Index(17)]
        public decimal DONATION_EUR_AMOUNT { get; set; }
        [Index(18)]
        public decimal TOURIST_STORE_CONF_AMOUNT { get; set; }
        [Index(19)]
        public decimal TOURIST_STORE_PURCHASE_AMOUNT { get; set; }
        [Index(20)]
        public decimal TOURIST_STORE_REFUND_AMOUNT { get; set; }
        [Index(21)]
        public string COOPERATIVE_CODE { get; set; }
        [Index(22)]
        public string COOPERATIVE_TAX_CODE { get; set; }
        [Index(23)]
        public decimal COOPERATIVE_AMOUNT { get; set; }
        [Index(24)]
        public decimal COMMERCIAL_CONTRACTOR_AMOUNT { get; set; }
        [Index(25)]
        public decimal SHOP_IN_SHOP_AMOUNT { get; set; }
        [Index(26)]
        public decimal SENT_SUSPENDED_VAT_VALUE_AMOUNT { get; set; }
        [Index(27)]
        public decimal E023_CLOSED_TRANS_AMOUNT { get; set; }
        [Index(28)]
        public decimal VS_ORDERS_INCOME_AMOUNT { get; set; }
        [Index(29)]
        public decimal VS_ORDERS_CASH_DEPOSIT_AMOUNT { get; set; }
        /// <summary>
        /// The count columns are int and the amount columns are decimal, so counts never carry a
        /// decimal part.
        /// </summary>
        [Index(30)]
        public int CSI_EXTENDED_WARRANTY_QTY { get; set; }
        [Index(31)]
        public decimal CSI_EXTENDED_WARRANTY_AMOUNT { get; set; }
        [Index(32)]
        public int RAFFLE_TICKET_QTY { get; set; }
        [Index(33)]
        public decimal RAFFLE_TICKET_AMOUNT { get; set; }
        [Index(34)]
        public decimal RECHARGE_CARD_EUR_AMOUNT { get; set; }
        [Index(35)]
        public string QUARTERLY_VOUCHER_JEWEL_CODE { get; set; }
        [Index(36)]
        public string QUARTERLY_VOUCHER_NUMBER { get; set; }
        /// <summary>
        /// Nullable, so a row with no quarterly voucher leaves the amount field empty instead of
        /// writing 0.
        /// </summary>
        [Index(37)]
        public decimal? QUARTERLY_VOUCHER_AMOUNT { get; set; }
        /// <summary>
        /// Written as the date with a zero time, e.g. 2024-03-07 00:00:00.000; empty when there
        /// is no voucher.
        /// </summary>
        [Index(38)]
        [Format("yyyy-MM-dd 00:00:00.000")]
        public DateTime? QUARTERLY_VOUCHER_DATE { get; set; }
        [Index(39)]
        public string JOINT_VENTURE_MAIN_MONOBRAND_PIVA { get; set; }
        [Index(40)]
        public string JOINT_VENTURE_MAIN_MONOBRAND_CODE { get; set; }
    }
}
