namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    /// <summary>
    /// Accounting row for one payment of a receipt; rows of one receipt are numbered 1, 2, ...
    /// </summary>
    public class Contabilita
    {
        public string SITO { get; set; }
        /// <summary>
        /// Receipt date as yyMMdd followed by the receipt number padded to 3 digits.
        /// </summary>
        public string NUMERO { get; set; }
        /// <summary>
        /// Receipt date as yyyyMMdd.
        /// </summary>
        public string DATA { get; set; }
        public int ROWNUMBER { get; set; }
        public string TIPOPAGAMENTO { get; set; }
        public decimal IMPORTOSCONTRINO { get; set; }
        public string DIVISA { get; set; }
        public decimal TAXAMOUNT { get; set; }
        public string TAXTYPE { get; set; }
    }
}
