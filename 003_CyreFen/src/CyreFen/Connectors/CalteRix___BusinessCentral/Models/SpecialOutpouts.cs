/*
 * Declares every property name of DeliveryNotice, plus IMPORT_IDENTIFIER and GP_CAUSALE. Neither
 * class inherits from the other, so values must be copied property by property, with the prices
 * converted between double and decimal.
 */
using System;

namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class SpecialOutpouts
    {
        public string IMPORT_IDENTIFIER { get; set; }
        public string GP_ETABLISSEMENT { get; set; }
        public bool REMPLACE { get; set; }
        public string DEPOT { get; set; }
        public string CODEBARRE { get; set; }
        public decimal QTESTOCK { get; set; }
        public DateTime GP_DATEPIECE { get; set; }
        public string GP_REFINTERNE { get; set; }
        public string REFEXTERNE { get; set; }
        /// <summary>
        /// The prices are decimal here. Converting from DeliveryNotice's double values needs an
        /// explicit cast, and casting a NaN or infinite double to decimal throws OverflowException.
        /// </summary>
        public decimal PRIXBASEUNITAIRE { get; set; }
        public decimal PRIXVTEUNITAIRE { get; set; }
        public decimal PRIXACHUNITAIRE { get; set; }
        public string DEVISE { get; set; }
        public string GP_LIBREPIECE1 { get; set; }
        public bool MAJSTOCK { get; set; }
        public bool PIECEUNIQUE { get; set; }
        public bool GP_NONMODIFIABLE { get; set; }
        public bool GP_VIVANTE { get; set; }
        public string GP_TIERS { get; set; }
        public string GP_NATUREPIECEG { get; set; }
        public string GP_CAUSALE { get; set; }
    }
}
