/*
 * Holds five string auto-properties that start null. There are no checks, so any combination of
 * values, including empty ones, is stored as given.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class ItemDimension
    {
        public string IMPORT_IDENTIFIER { get; set; }
        public string GDI_TYPEDIM { get; set; }
        public string GDI_GRILLEDIM { get; set; }
        public string GDI_LIBELLE { get; set; }
        public string GDI_DIMORLI { get; set; }
    }
}
