/*
 * List filter that adds optional source and destination store codes to a date filter.
 */
namespace SydaBex.Models.InterfaceModels
{
    public class DateStoreListFilter : DateListFilter
    {
        public string? SourceStoreCode;
        public string? DestinationStoreCode;
    }
}
