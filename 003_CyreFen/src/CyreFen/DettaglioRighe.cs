/*
 * Holds one detail entry beneath a Righe row as plain properties with no logic; FlTipoDocumento,
 * KTestaDoc and KRigoDoc repeat fields of the header and row, and nothing here checks that they
 * match.
 */
using DevExpress.Xpo.Logger;
using NLog.Targets;
using ShopifySharp;
using System.Drawing.Printing;
using System.Threading.Channels;

namespace CyreFen
{
    public class DettaglioRighe
    {
        public int? FlTipoDocumento { get; set; }
        public int? KTestaDoc { get; set; }
        public int? KRigoDoc { get; set; }
        public int? KDettQta { get; set; }
        public string IdVariante { get; set; }
        public string? Gruppo { get; set; }
        public string? IdLotto { get; set; }
        public decimal? Quantita { get; set; }
        public string? IdDimensioneD { get; set; }
        public decimal? Prezzo { get; set; }
    }
}
