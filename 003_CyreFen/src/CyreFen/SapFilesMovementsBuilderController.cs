/*
 * Holds plain row types for accountant registrations and stock movements, and a factory that maps
 * a two-digit type code to a new empty product attribute object. The row types carry data only,
 * with no checks or defaults beyond the language's own. The factory keeps no state: each call
 * builds a new instance, so callers never share one.
 */
using System;
using SydaBex.Models;
using SydaBex.Interfaces;

namespace CyreFen
{
    /// <summary>
    /// Data-only row; nothing links Debit, Credit, DebitCreditSign or ValueVatExcluded, so callers
    /// must keep them consistent.
    /// </summary>
    public class SapAccountantRegistrationRow
    {
        public int RowNumber { get; set; }                  
        public char DebitCreditSign { get; set; }          
        public decimal ValueVatExcluded { get; set; }      
        public string StoreExternalCode { get; set; }       
        public string VatCode { get; set; }
        public string AccountantCode { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public DateTime DocumentDate { get; set; }
        public string Notes { get; set; }
        public char RegistrationType { get; set; }
    }

    /// <summary>
    /// Data-only movement row; quantity sign and code formats are not checked here.
    /// </summary>
    public class SapMovementRow
    {
        public string ProductCode { get; set; }             
        public string SapStoreCode { get; set; }               
        public string DestinationSapStoreCode { get; set; }    
        public decimal Quantity { get; set; }
        public string CauseCode { get; set; }    
        public string UnitOfMeasureCode { get; set; }      
        public string SizeCode { get; set; }                
        public string ColorCode { get; set; }               
        public bool CompanyIsInConsignment { get; set; }    
    }

    public static class ProductAttributeFactory
    {
        /// <summary>
        /// Matching is exact and case-sensitive, so "1" or " 01" falls through to null rather than
        /// "01".
        /// </summary>
        public static IProductAttribute CreateProductAttribute(string type)
        {
            switch (type)
            {
                case "01": return new SeasonDto();
                case "02": return new ProducerDto();
                case "03": return new ProducerLineDto();
                case "04": return new ProductSubfamilyDto();
                case "05": return new ProductGroupDto();
                case "06": return new ProductTypeDto();
                case "07": return new ProductAttribute1Dto();
                case "08": return new ProductFamilyDto();
                case "09": return new ProductAttribute2Dto();
                case "10": return new ProductAttribute3Dto();
                // Unknown codes and a null type both end here, so callers must check for null
                // before use.
                default: return null;
            }
        }
    }

}
