/*
 * Holds one row of a DatiDocumento as plain properties and owns a list of DettaglioRighe entries
 * beneath it.
 */
using CyreFen;

namespace CyreFen
{
    public class Righe
    {
        public int? KTestaDoc { get; set; }
        public int? KRigoDoc { get; set; }
        public int? NumOrdine { get; set; }
        public int? TipoRigo { get; set; }
        
        
        public string? IdProdotto { get; set; }
        public string? Descrizione { get; set; }
        public string? IdUm { get; set; }
        /// <summary>
        /// Quantita is a non-nullable decimal, so an unset row reads as 0, while Prezzo, the five
        /// Sconto fields and ImportoNetto stay null; nothing here computes ImportoNetto from them.
        /// </summary>
        public decimal Quantita { get; set; }
        public decimal? PesoLordo { get; set; }
        public decimal? PesoNetto { get; set; }
        public decimal? Prezzo { get; set; }
        public decimal? Sconto1 { get; set; }
        public decimal? Sconto2 { get; set; }
        public decimal? Sconto3 { get; set; }
        public decimal? Sconto4 { get; set; }
        public decimal? Sconto5 { get; set; }
        public decimal? ImportoNetto { get; set; }
        public string IdIva { get; set; }
        public DateTime? DataRichiesta { get; set; }
        public DateTime? DataConsegna { get; set; }
        public string NoteOrdine { get; set; }
        public string KeyDocR { get; set; }
        public string KeyDocT { get; set; }

        /// <summary>
        /// Starts null until assigned; set a list before adding detail entries.
        /// </summary>
        public List<DettaglioRighe> DettaglioRighes { get; set; }

    }
}
