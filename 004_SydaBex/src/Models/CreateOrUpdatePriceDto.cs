using System;
using System.Linq;

namespace SydaBex.Models
{
    /// <summary>
    /// Price record for one product, price list and unit of measure, valid from StartDate to
    /// EndDate.
    /// </summary>
    public class CreateOrUpdatePriceDto
    {
        /// <summary>
        /// ExternalId from Webhr 
        /// </summary>
        public string ExternalId { get; set; }
      
        /// <summary>
        /// Code of the product for which price value belongs to.
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Code of the company product price list in Webhr.
        /// </summary>
        public string PriceListCode { get; set; }

        /// <summary>
        /// Unit of measure code of the product.
        /// </summary>
        public string UnitOfMeasureCode { get; set; }

        /// <summary>
        /// Unit price of the product
        /// </summary>
        public decimal? UnitPrice { get; set; }

        /// <summary>
        /// Start of price validity date
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// End of price validity date
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Last time the price list record was modified
        /// </summary>
        public DateTime LastModifiedDate { get; set; }
    }
}
