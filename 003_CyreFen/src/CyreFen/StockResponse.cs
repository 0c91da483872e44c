/*
 * Holds one record as plain properties, matching EsistenzeArticolo in every property name and
 * type, with nothing converting between them.
 */
namespace CyreFen
{
    public class StockResponse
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
        /// The count fields are non-nullable ints, so missing values read as 0, not null.
        /// </summary>
        public int Esistenza { get; set; }
        public int Disponibile { get; set; }
        public int ImpCli { get; set; }
        public int OrdFor { get; set; }
        public int ImpPrd { get; set; }
        public int OrdPrd { get; set; }

    }
}
