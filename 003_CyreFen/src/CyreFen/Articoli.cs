/*
 * Holds one record as a flat set of auto-properties with no behaviour of its own; every property
 * is nullable, so an unset string, number or flag stays null rather than taking a zero or empty
 * default, and nothing here validates or relates the values.
 */
using CyreFen;
using System.Drawing.Text;
using System.Security.Policy;

namespace CyreFen
{
    public class Articoli
    {
        public string? IdDitta { get; set; }
        public string? IdProdotto { get; set; }
        public string? DsProdotto { get; set; }
        public string? Note { get; set; }
        public string? BarCode { get; set; }
        public string? IdUM1 { get; set; }
        public string? IdUM2 { get; set; }
        public decimal? FattConvProd { get; set; }
        public decimal? PesoNetto { get; set; }
        public decimal? PesoLordo { get; set; }
        public int? NumeroImballi { get; set; }
        public decimal? Volume { get; set; }
        public decimal? Altezza { get; set; }
        public decimal? Lunghezza { get; set; }
        public decimal? Larghezza { get; set; }
        public string? IdCategoria { get; set; }
        /// <summary>
        /// The four Fl fields are nullable shorts, so any short value or null is accepted.
        /// </summary>
        public short? FlGesLotti { get; set; }
        public short? FlGesVarianti { get; set; }
        public short? FlStLottiOrd { get; set; }
        public short? FlStLottiDdt { get; set; }
    }
}
