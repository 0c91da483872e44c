/*
 * Holds one record as plain properties, with the same property names and types as StockResponse
 * and nothing converting between the two.
 */
using DevExpress.Data.Parameters;
using System.Security.Principal;

namespace CyreFen
{
    public class EsistenzeArticolo
    {
        public string? IdProdotto { get; set; }
        public string? IdVariante { get; set; }
        public string? Gruppo { get; set; }
        public string? IdLotto { get; set; }
        public string? IdFase { get; set; }
        public string? IdDimensioneD { get; set; }
        public int IdMagazzino { get; set; }
        public DateTime DataElab { get; set; }
        /// <summary>
        /// The six int counts and IdMagazzino are non-nullable, so an unassigned field reads as 0
        /// rather than null.
        /// </summary>
        public int Esistenza { get; set; }
        public int Disponibile { get; set; }
        public int ImpCli { get; set; }
        public int OrdFor { get; set; }
        public int ImpPrd { get; set; }
        public int OrdPrd { get; set; }
    }
}
