/*
 * Holds five YX_ prefixed string auto-properties, all null until assigned, with no checks on their
 * length or content.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class UserDefinedTable
    {
        public string IMPORT_IDENTIFIER { get; set; }
        public string YX_CODE { get; set; }
        public string YX_ABREGE { get; set; }
        public string YX_LIBELLE { get; set; }
        public string YX_TYPE { get; set; }
    }
}
