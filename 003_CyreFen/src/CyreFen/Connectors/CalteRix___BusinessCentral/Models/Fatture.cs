/*
 * Holds GP_, T_ and GL_ prefixed values side by side in one flat row, together with totals and
 * three free strings at the end. It has only auto-properties and sets no defaults, so a new
 * instance holds null strings and zero numbers until each value is assigned.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class Fatture
    {
        public string GP_NATUREPIECEG { get; set; }
        public string GP_SOUCHE { get; set; }
        public string GP_NUMERO { get; set; }
        public string GP_ETABLISSEMENT { get; set; }
        public string GP_DEPOT { get; set; }
        /// <summary>
        /// GP_DATEPIECE is a string here, not a DateTime as in DeliveryNotice and Movimenti. Any
        /// parsing or formatting of the date is therefore up to the code that sets or reads it.
        /// </summary>
        public string GP_DATEPIECE { get; set; }
        public string GP_DEVISE { get; set; }
        public string GP_REFINTERNE { get; set; }
        public string GP_NUMPIECE { get; set; }
        public string GP_TIERS { get; set; }
        public string T_EAN { get; set; }
        public string T_LIBELLE { get; set; }
        public string T_ADRESSE1 { get; set; }
        public string T_ADRESSE2 { get; set; }
        public string T_ADRESSE3 { get; set; }
        public string T_CODEPOSTAL { get; set; }
        public string T_VILLE { get; set; }
        public string TXC_PAYS { get; set; }
        public string T_SIRET { get; set; }
        public string T_TELEPHONE { get; set; }
        public string T_CODICEDEST { get; set; }
        public string T_EMAILPEC { get; set; }
        /// <summary>
        /// GL_NUMLIGNE is an int here but a string in Movimenti. An unset instance reads 0 rather
        /// than null.
        /// </summary>
        public int GL_NUMLIGNE { get; set; }
        public string CODBARRECUSTOM { get; set; }
        /// <summary>
        /// Quantity and amounts use decimal, which stores base-ten values exactly, so sums of these
        /// fields don't pick up binary rounding.
        /// </summary>
        public decimal GL_QTEFACT { get; set; }
        public decimal UNITARIOIVATO { get; set; }
        public decimal TOTIVATO { get; set; }
        public decimal TOTNETTO { get; set; }
        public decimal UNITARIONETTO { get; set; }
        public string GL_FAMILLETAXE1 { get; set; }
        public string RIFERIMENTOSCONTRINO { get; set; }
        public decimal TOTALESCONTRINO { get; set; }
        public decimal TOTALEIVASCONTRINO { get; set; }
        public string TAXFREE { get; set; }
        public string NOME { get; set; }
        public string COGNOME { get; set; }
        public string COD_FISCALE { get; set; }
    }
}
