/*
 * Holds the same five string properties as ItemCategory, with CC_CODE and CC_ABREGE swapped in
 * declaration order.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class ItemGrill
    {
        public string IMPORT_IDENTIFIER { get; set; }
        public string CC_CODE { get; set; }
        public string CC_ABREGE { get; set; }
        public string GDI_LIBELLE { get; set; }
        public string CC_TYPE { get; set; }
    }
}
