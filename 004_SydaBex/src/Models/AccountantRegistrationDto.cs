/*
 * Plain data carrier for one accounting registration row. It holds identifiers, the company and
 * store by both numeric id and code, document references, debit and credit amounts, and VAT
 * figures. It has no behaviour or validation, so whoever fills it is responsible for keeping its
 * fields consistent with each other.
 */
using System;

namespace SydaBex.Models
{
    public class AccountantRegistrationDto
    {
        public int AccountantRegistrationId { get; set; }
        public Guid InternalId { get; set; }
        /// <summary>
        /// ContactId is nullable, unlike InternalId, so a row can carry no contact at all.
        /// </summary>
        public Guid? ContactId { get; set; }
        public int CompanyId { get; set; }
        public string CompanyCode { get; set; }
        public int StoreId { get; set; }
        public string StoreCode { get; set; }
        public int RegistrationNumber { get; set; }
        public int RowNumber { get; set; }
        public DateTime RegistrationDate { get; set; }
        public string AccountantCause { get; set; }
        public string AccountantCode { get; set; }
        public string DocumentNumber { get; set; }
        public DateTime DocumentDate { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public char DebitCreditSign { get; set; }
        /// <summary>
        /// The VAT-excluded value, the VAT rate and the two document totals are nullable, while
        /// VatValue is a plain decimal that reads 0 when never set.
        /// </summary>
        public decimal? ValueVatExcluded { get; set; }
        public string VatCode { get; set; }
        public decimal? VatRate { get; set; }
        public decimal VatValue { get; set; }
        public string Notes { get; set; }
        public DateTime CreateTime { get; set; }
        public char RegistrationType { get; set; }
        public decimal? TotalDocumentValue { get; set; }
        public decimal? TotalDocumentVatValue { get; set; }
        public string StoreExternalCode { get; set; }
        public string CurrencyId { get; set; }
        public string CountryVatCode { get; set; }
    }
}
