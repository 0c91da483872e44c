/*
 * Date filter narrowed to the styles of one product code.
 */
namespace SydaBex.Models.InterfaceModels
{
    public class StyleListFilter : DateListFilter
    {
        public string ProductCode;
    }
}
