/*
 * Holds one record as plain auto-properties with no validation or behaviour.
 */
using CyreFen;

namespace CyreFen
{
    public class ClientiDestinazioni
    {
        public string? IdDitta { get; set; }
        public string? IdConto { get; set; }
        public string? IdContoTp { get; set; }
        /// <summary>
        /// IdDestinazione is a non-nullable short, so it reads as 0 when never assigned, unlike the
        /// nullable IdLingua, which reads as null.
        /// </summary>
        public short IdDestinazione { get; set; }
        public string? RagioneSociale { get; set; }
        public string? DatiAggiuntivi { get; set; }
        public string? Indirizzo { get; set; }
        public string? IdCap { get; set; }
        public string? IdProvincia { get; set; }
        public string? Telefono1 { get; set; }
        public string? TelCellulare { get; set; }
        public string? EMail { get; set; }
        public string? PartitaIva { get; set; }
        public string? CodiceFiscale { get; set; }
        public short? IdLingua { get; set; }
    }
}
