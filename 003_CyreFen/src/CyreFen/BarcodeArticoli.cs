/*
 * Carries one record of six string properties with no logic; only IdProdotto is declared nullable.
 */
using CyreFen;
namespace CyreFen
{
    internal class BarcodeArticoli
    {
        public string? IdProdotto { get; set; }
        public string IdContoTp { get; set; }
        public string IdConto { get; set; }
        public string DsProdotto { get; set; }
        public string DsCodProdotto { get; set; }
        public string TipoCodice { get; set; }
    }
}
