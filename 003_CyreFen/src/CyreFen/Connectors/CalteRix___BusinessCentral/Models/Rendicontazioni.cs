/*
 * Holds one flat record of strings, a DateTime, ints and decimals. There are no checks, so
 * DIFFTOTALE is stored as assigned and is not computed from TOTALECEGID and TOTALEDICHIARATO.
 */
using System;

namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models

{
    public class Rendicontazioni
    {
        public string NRNEGOZIO { get; set; }
        public string IDCASSA { get; set; }
        public DateTime DATADOCUMENTO { get; set; }
        public string CODCATENA { get; set; }
        public string TIPO { get; set; }
        public int NUMRIGA { get; set; }
        public decimal LORDO { get; set; }
        public decimal IMPONIBILE { get; set; }
        public decimal IVA { get; set; }
        /// <summary>
        /// FONDOCASSA and IMPDEPOSITO are int, while FONDOCASSAINIT and the other amounts are
        /// decimal. Assigning a fractional decimal to them needs a cast that truncates: 12.75m
        /// becomes 12.
        /// </summary>
        public int FONDOCASSA { get; set; }
        public string COD_IVA { get; set; }
        public string COD_PAG { get; set; }
        public decimal TOTALECEGID { get; set; }
        public decimal TOTALEDICHIARATO { get; set; }
        public decimal DIFFTOTALE { get; set; }
        public string DESC_PAGAMENTO { get; set; }
        public string DESC_IVA { get; set; }
        public string IDSTAFF { get; set; }
        public string COGNOME_VEND { get; set; }
        public string NOME_VEND { get; set; }
        public decimal FONDOCASSAINIT { get; set; }
        public int IMPDEPOSITO { get; set; }
        public decimal IMPDICHIARATO { get; set; }
        public decimal IMPVENDITE { get; set; }
        public string NUMRENDICONTAZIONE { get; set; }
    }
}
