/*
 * Company data carrier checked with data annotations: Name, VatNumber and IsInConsignment are
 * marked Required, and every other field is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace SydaBex.Models
{
    public class CompanyDto
    {
        public string? ExternalId { get; set; }
        public int? CompanyId { get; set; }
        public string Code { get; set; }
        [Required]
        public string Name { get; set; }
        public string? Address { get; set; }
        public string? City { get; set; }
        public string? RegionCode { get; set; }
        public string? PostalCode { get; set; }
        public string? CountryCode { get; set; }
        /// <summary>
        /// VatNumber is declared nullable yet marked Required, so validation rejects a null or
        /// empty value.
        /// </summary>
        [Required]
        public string? VatNumber { get; set; }
        public string? FiscalCode { get; set; }
        [Required]
        public bool IsInConsignment { get; set; }
        public string? IsolationLevel { get; set; }
    }
}
