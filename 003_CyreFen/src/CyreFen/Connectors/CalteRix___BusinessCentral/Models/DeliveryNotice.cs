/*
 * Holds one record as a flat set of public read-write auto-properties with no constructor, checks
 * or behaviour, so each value is kept exactly as assigned. Unset strings read null, bools false,
 * numbers 0 and GP_DATEPIECE DateTime.MinValue.
 */
using System;

namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class DeliveryNotice
    {
        public string GP_ETABLISSEMENT { get; set; }
        public bool REMPLACE { get; set; }
        public string DEPOT { get; set; }
        public string CODEBARRE { get; set; }
        public decimal QTESTOCK { get; set; }
        public DateTime GP_DATEPIECE { get; set; }
        public string GP_REFINTERNE { get; set; }
        public string REFEXTERNE { get; set; }
        /// <summary>
        /// The three unit prices are double, unlike the decimal QTESTOCK, so they carry binary
        /// floating-point rounding. SpecialOutpouts declares properties with these same names as
        /// decimal, so copying between the two needs an explicit conversion.
        /// </summary>
        public double PRIXBASEUNITAIRE { get; set; }
        public double PRIXVTEUNITAIRE { get; set; }
        public double PRIXACHUNITAIRE { get; set; }
        public string DEVISE { get; set; }
        public string GP_LIBREPIECE1 { get; set; }
        public bool MAJSTOCK { get; set; }
        public bool PIECEUNIQUE { get; set; }
        public bool GP_NONMODIFIABLE { get; set; }
        public bool GP_VIVANTE { get; set; }
        public string GP_TIERS { get; set; }
        public string GP_NATUREPIECEG { get; set; }
    }
}
