/*
 * Holds three string keys and one decimal price. An unset price reads 0, which cannot be told
 * apart from an explicit zero.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class Listini
    {
        public string CODETYPE { get; set; }
        public string CODEPERIODE { get; set; }
        public string CODEBARRE { get; set; }
        public decimal GF_PRIXUNITAIRE { get; set; }
    }
}
