/*
 * Filter for product queries: a date range plus optional producer line, subfamily and season
 * codes.
 */
namespace SydaBex.Models
{
    public class ProductsFilterDto
    {  
            /// <summary>
            /// The dates are non-nullable, so unset values default to DateTime.MinValue.
            /// </summary>
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
            public string? ProducerLineCode { get; set; }
            
            public string? ProductSubfamilyCode { get; set; }
            public string? SeasonCode { get; set; }
        
    }
}
