/*
 * Holds one flat record of strings, a DateTime, decimal amounts and a double ALIQUOTA. There is no
 * logic, so nothing here enforces any agreement between quantities, unit prices, totals and tax
 * amounts; each is stored independently as assigned.
 */
using System;

namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class Movimenti
    {
        public string GP_NATUREPIECEG { get; set; }
        public string GP_NUMERO { get; set; }
        public string GP_ETABLISSEMENT { get; set; }
        public string GP_DEPOT { get; set; }
        public string GP_ETABLISSDEST { get; set; }
        public string GP_DEPOTDEST { get; set; }
        /// <summary>
        /// DateTime is a non-nullable struct, so an unset GP_DATEPIECE reads DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime GP_DATEPIECE { get; set; }
        public string GP_DEVISE { get; set; }
        public string GP_REFINTERNE { get; set; }
        public string GP_NUMPIECE { get; set; }
        /// <summary>
        /// GL_NUMLIGNE is a string here, so ordering by it is textual: "10" sorts before "9".
        /// </summary>
        public string GL_NUMLIGNE { get; set; }
        public string GA_CODEBARRE { get; set; }
        public decimal GL_QTEFACT { get; set; }
        public decimal UNITARIOIVATO { get; set; }
        public decimal TOTIVATO { get; set; }
        public decimal TOTNETTO { get; set; }
        public decimal UNITARIONETTO { get; set; }
        public string GP_TIERS { get; set; }
        public string T_EAN { get; set; }
        public string GP_FATTURA {  get; set; }
        public string GL_FAMILLETAXE1 { get; set; }
        public decimal PREZZOLISTINO { get; set; }
        public decimal IVAUNITARIA { get; set; }
        public decimal PREZZOLORDO { get; set; }
        public decimal IMPORTOIVA { get; set; }
        public string CASSA {  get; set; }
        /// <summary>
        /// IS_RESO and ANNULLE are strings rather than bools, so whatever reads them has to compare
        /// them as text, and null, empty and any other text are all possible values.
        /// </summary>
        public string IS_RESO { get; set; }
        public string RESO_KEY { get; set; }
        public string RESO_LINE { get; set; }
        /// <summary>
        /// ALIQUOTA is the only double property. In C#, combining it with the decimal properties
        /// needs an explicit cast, e.g. (decimal)ALIQUOTA * TOTNETTO.
        /// </summary>
        public double ALIQUOTA { get; set; }
        public string AGENTE {get; set; }
        public string ANNULLE { get; set; }
        public decimal TOTALESCONTRINO { get; set; }
        public decimal TOTALEIVASCONTRINO { get; set; }
        public string TAXFREE { get; set; }
        public string NUMCOLLI { get; set; }
        public string ORARIOSCONTRINO { get; set; }   
        public string GP_NUMZCAISSE { get; set; }
        public string FUNCTION_CEGID { get; set; }
    }
}
