/*
 * Holds five string auto-properties with the same names as ItemGrill, declared in a different
 * order. All of them start null.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class ItemCategory
    {
        public string IMPORT_IDENTIFIER { get; set; }
        public string CC_ABREGE { get; set; }
        public string CC_CODE { get; set; }
        public string GDI_LIBELLE { get; set; }
        public string CC_TYPE { get; set; }

    }

}
