/*
 * Holds one flat record of GA_ prefixed values as strings, bools and doubles. No defaults are set,
 * so strings start null, bools false and doubles 0 until they are assigned, and nothing checks
 * that a value fits any expected format.
 */
namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    public class Item
    {
        public string GA_CODEARTICLE { get; set; }
        public string GA_LIBELLE { get; set; }
        public string GA_FAMILLETAXE1 { get; set; }
        public string GA_DIMMASQUE { get; set; }
        public string GA_GRILLEDIM1 { get; set; }
        public string GA_CODEDIM1 { get; set; }
        public string GA_CODEBARRE { get; set; }
        public string GA_QUALIFCODEBARRE { get; set; }
        public string GA_FOURNPRINC { get; set; }
        /// <summary>
        /// Like the other bool properties, GA_TENUESTOCK defaults to false. An instance that never
        /// had it set therefore reads the same as one explicitly set to false.
        /// </summary>
        public bool GA_TENUESTOCK { get; set; }
        public string GA_REMISELIGNE { get; set; }
        public bool GA_ESCOMPTABLE { get; set; }
        public string GA_DOMAINE { get; set; }
        public string GA_COLLECTION { get; set; }
        public bool GA_COMPTEDSINDICE { get; set; }
        /// <summary>
        /// GA_PRIXPOURQTEAC and GA_PESO are double rather than decimal. They carry binary
        /// floating-point rounding, and mixing them with decimal values needs an explicit cast.
        /// </summary>
        public double GA_PRIXPOURQTEAC { get; set; }
        public string GA_LIBREART5 { get; set; }
        public string GA_LIBREART1 { get; set; }
        public string GA_LIBREART2 { get; set; }
        public string GA_LIBREART3 { get; set; }
        public string GA_LIBREART4 { get; set; }
        public string GA_LIBREART6 { get; set; }
        public string GA_TYPEARTICLE { get; set; }
        public string GA_UNITEQTEVTE { get; set; }
        public bool GA_REMISEPIED { get; set; }
        public string GA_QUALIFPOIDS { get; set; }
        public double GA_PESO { get; set; }
    }
}
