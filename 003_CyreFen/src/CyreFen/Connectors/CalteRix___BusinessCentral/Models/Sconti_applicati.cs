/*
 * Holds one flat record with string identifiers, two int row counters and two decimal amounts.
 * Unset ints and decimals read 0 and unset strings null.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class Sconti_applicati
    {
        public string MOV_TYPE { get; set; }
        public string N_SCONTRINO { get; set; }
        /// <summary>
        /// N_RIGA and PROG_RIGA are ints, while N_SCONTRINO is a string. Leading zeros therefore
        /// survive only in N_SCONTRINO: "007" stays "007", but 007 stored as an int reads 7.
        /// </summary>
        public int N_RIGA { get; set; }
        public int PROG_RIGA { get; set; }
        public string NEGOZIO { get; set; }
        public string ARTICOLO { get; set; }
        public string TAGLIA { get; set; }
        public string BARCODE { get; set; }
        public string TIPOPROMO { get; set; }
        public string NOMEPROMO { get; set; }
        public string COD_CONDIZIONE { get; set; }
        public string DESCCONDCOMMERCIALE { get; set; }
        public decimal IMPORTO_SCONTO { get; set; }
        public decimal PREZZO_UNITARIO_LISTINO { get; set; }
    }
}
