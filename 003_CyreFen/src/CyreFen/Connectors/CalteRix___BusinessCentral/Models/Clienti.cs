namespace CyreFen.Connectors.CalteRix___BusinessCentral.Models
{
    /// <summary>
    /// Customer record for the ERP import. Flags are "X" for true and "-" for false.
    /// </summary>
    public class Clienti
    {
        public string T_TIERS { get; set; }
        public string T_ADRESSE { get; set; }
        public string T_ADRESSE2 { get; set; }
        public string T_ADRESSE3 { get; set; }
        public string T_CODEPOSTAL { get; set; }
        public string T_VILLE { get; set; }
        public string T_PAYS { get; set; }
        public string T_NIF { get; set; }
        public string T_SIRET { get; set; }
        public string T_TELEPHONE { get; set; }
        public string T_FERME { get; set; }
        public string T_EMAIL { get; set; }
        public string T_LIBELLE { get; set; }
        public string T_PRENOM { get; set; }
        public string T_REGION { get; set; }
        public string T_PARTICULIER { get; set; }
        public string PEC { get; set; }
        public string CODDESTINATARIO { get; set; }
        public string T_ETABCREATION { get; set; }
        public string T_EAN { get; set; }
        public string CATEGORIA { get; set; }
        public string YTC_BOOLLIBRE1 { get; set; }
        public string YTC_BOOLLIBRE2 { get; set; }
        public string T_SEXE { get; set; }
        public int T_JOURNAISSANCE { get; set; }
        public int T_MOISNAISSANCE { get; set; }
        public int T_ANNEENAISSANCE { get; set; }
        /// <summary>
        /// Creation time as "yyyyMMdd HH:mm:ss"; null when the contact has no create time.
        /// </summary>
        public string DATACREAZIONE { get; set; }
    }
}
