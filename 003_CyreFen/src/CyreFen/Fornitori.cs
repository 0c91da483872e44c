/*
 * Holds one record as plain auto-properties with no logic or validation.
 */
using CyreFen;
using System.Drawing.Text;

namespace CyreFen
{
    public class Fornitori
    {
        public string? IdConto { get; set; }
        /// <summary>
        /// IdDestinazione and IdLingua are non-nullable ints here, so unset values read as 0;
        /// ClientiDestinazioni declares its matching fields as short and short?, so copying from
        /// this class into that one needs an explicit narrowing cast.
        /// </summary>
        public int IdDestinazione { get; set; }
        public string? RagioneSociale { get; set; }
        public string? DatiAggiuntivi { get; set; }
        public string? Indirizzo { get; set; }
        public string? Localita { get; set; }
        public string? IdCap { get; set; }
        public string? IdProvincia { get; set; }
        public string? Telefono1 { get; set; }
        public string? TelCellulare { get; set; }
        public string? Referente { get; set; }
        public string? EMail { get; set; }
        public string? PartitaIva { get; set; }
        public string? CodiceFiscale { get; set; }
        public int IdLingua { get; set; }
    }
}
