/*
 * Date and store filter, further narrowed by an optional price list id.
 */
namespace SydaBex.Models.InterfaceModels
{
    public class PriceListFilter : DateStoreListFilter
    {
        public int? PriceListId;

    }
}
