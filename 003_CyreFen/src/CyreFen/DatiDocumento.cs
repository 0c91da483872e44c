/*
 * Models a document as a header that owns its rows: DatiDocumento holds the header values and a
 * Righe list, and each Righe in turn holds a DettaglioRighe list, giving a three-level tree. The
 * classes have only properties, so nothing here keeps the key fields of the three levels in step
 * or checks any value.
 */
using CyreFen;
using MimeKit.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog.Targets;
using ShopifySharp;
using System.Drawing.Printing;
using System.Threading.Channels;

namespace CyreFen
{
    public class DatiDocumento
    {
        public string? IdDitta { get; set; }
        /// <summary>
        /// KTestaDoc also appears on Righe and DettaglioRighe; nothing copies it down, so whoever
        /// fills the tree must set matching values at each level.
        /// </summary>
        public int? KTestaDoc { get; set; }
        
        public int FlTipoDocumento { get; set; }
        public int Numero { get; set; }
        public string? IdCausale { get; set; }
        /// <summary>
        /// DataDocumento is a non-nullable DateTime, so an unassigned header carries
        /// DateTime.MinValue, whereas DataRichiesta and DataConsegna stay null.
        /// </summary>
        public DateTime DataDocumento { get; set; }
        public string? IdClienteTp { get; set; }
        public string? IdCliente { get; set; }
        public int? IdDestinazione { get; set; }
        public string? IdPagamento { get; set; }
        public int? IdLingua { get; set; }
        public string? IdDivisa { get; set; }
        public string? IdListino { get; set; }
        public string? IdAgente1 { get; set; }
        public string? IdAgente2 { get; set; }
        public decimal? Sconto1 { get; set; }
        public decimal? Sconto2 { get; set; }
        public decimal? Sconto3 { get; set; }
        public decimal? Sconto4 { get; set; }
        public decimal? Sconto5 { get; set; }
        public decimal? NumeroColli { get; set; }
        public decimal? PesoLordo { get; set; }
        public decimal? PesoNetto { get; set; }
        public string? Annotazioni { get; set; }
        public string? Note { get; set; }
        public string? RifOrdine { get; set; }
        public string? Referente { get; set; }
        public decimal? SpeseTransporto { get; set; }
        public decimal? SpeseImballo { get; set; }
        public decimal? SpeseVarie { get; set; }
        public decimal? SpeseIncasso { get; set; }
        public decimal? SpeseBolli { get; set; }
        public decimal? SpeseArt15 { get; set; }
        public decimal? Acconto { get; set; }
        public DateTime? DataRichiesta { get; set; }
        public DateTime? DataConsegna { get; set; }
        public string? KeyDocT { get; set; }
        public int? IdTipoTrasporto { get; set; }
        public string IdSpedizione1 { get; set; }
        public string? IdSpedizione2 { get; set; }
        public string? IdPorto { get; set; }
        public string? AspettoBeni { get; set; }
        public string? IdFornitoreTp { get; set; }
        public string? IdFornitore { get; set; }
        /// <summary>
        /// Starts null until assigned, so code must set a list before adding or looping over rows.
        /// </summary>
        public List<Righe> Righe { get; set; }
    }
}
