using System.Linq;

namespace SydaBex.Models
{
    /// <summary>
    /// Country VAT registry entry. Rate is a percentage, so 22 means 22%, not 0.22.
    /// </summary>
    public class CountryVatDto
    {
        /// <summary>
        /// ExternalId from Webhr 
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Code of the country VAT registry in Webhr.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Name of the country VAT registry in Webhr.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// International code of the source country.
        /// </summary>
        public string CountryCodeISO { get; set; }

        /// <summary>
        /// Value of VAT in percent.
        /// </summary>
        public decimal Rate { get; set; }
    }
}
