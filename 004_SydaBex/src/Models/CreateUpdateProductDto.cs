using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaBex.Models
{
    /// <summary>
    /// Product data for creation or update. Nullable flags and prices can arrive unset, separately
    /// from an explicit false or zero.
    /// </summary>
    public class CreateUpdateProductDto
    {
        public string ProductId { get; set; }

        /// <summary>
        /// Product externalId from Webhr 
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// Code of the product in Webhr.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Name of the product.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Code of the company product sub-family in Webhr.
        /// </summary>
        public string SubfamilyCode { get; set; }

        

        public string UnitOfMeasureCode { get; set; }

        /// <summary>
        /// Registry create time of product in Webhr.
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// Registry disable time of product in Webhr.
        /// </summary>
        public DateTime? DisableTime { get; set; }

        /// <summary>
        /// Code of the company VAT registry in Webhr.
        /// </summary>
        public string VatCode { get; set; }

        

       

        /// <summary>
        /// Code of the company size class in HR.
        /// </summary>
        public string SizeClassCode { get; set; }

        

        /// <summary>
        /// Code of the company season in Webhr.
        /// </summary>
        public string SeasonCode { get; set; }

        /// <summary>
        /// Price of the product in Webhr.
        /// </summary>
        public decimal? B2CPrice { get; set; }
        public decimal? ACQPrice { get; set; }
        public String Description { get; set; }

        public bool? HasLotNumber { get; set; }

        public DateTime? EnableTime { get; set; }

        /// <summary>
        /// Barcodes and Styles may be null when the sender omits them.
        /// </summary>
        public IList<StyleBarcodeDto> Barcodes { get; set; }
        public IList<StyleDto> Styles { get; set; }

        public string ProductAttribute0Code { get; set; }

        public string ProductAttribute1Code { get; set; }
        public string ProductAttribute2Code { get; set; }
        public string ProductAttribute3Code { get; set; }
        public string ProductAttribute4Code { get; set; }
        public string ProductAttribute5Code { get; set; }
        public string ProductAttribute6Code { get; set; }
        public string ProductAttribute7Code { get; set; }
        public string ProductAttribute8Code { get; set; }
        public string ProductAttribute9Code { get; set; }
        public string SupplierProductCodeCode { get; set; }
        public string ProducerLineCode { get; set; }
        public string ProductGroupCode { get; set; }
        public string ProductTypeCode { get; set; }
        public string CompositionCode { get; set; }



        /// <summary>
        /// IsPriceChangeRequired is not nullable, so an omitted value binds as false.
        /// </summary>
        public bool IsPriceChangeRequired { get; set; }
        /// <summary>
        /// Weight is expressed in grams, not kilograms.
        /// </summary>
        public float? WeightInGrams { get; set; }

        public bool? IsOutOfStockSaleEnabled { get; set; }

        public bool? IsPosSaleEnabled { get; set; }
        public bool? IsReordable { get; set; }
        public bool? IsReplenishable { get; set; }
        public string OriginCountryCode { get; set; }
        public string MaterialCode { get; set; }
        public bool? IsInventoriable { get; set; }
        public bool? IsRefundable { get; set; }

        public string StoreBrandCode { get; set; }
    }
}
