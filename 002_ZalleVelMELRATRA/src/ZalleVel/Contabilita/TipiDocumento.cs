using DevExpress.Xpo;

namespace ZalleVel.Contabilita
{
    /// <summary>
    /// Accounting document type, keyed by its code.
    /// </summary>
    public class TipiDocumento : XPLiteObject
    {
        /// <summary>
        /// Codes that the exports look up.
        /// </summary>
        public static class Codes
        {
            public const string NotaSpeseFornitore = "NSF";
        }

        string fCodice;
        [Key, Size(10)]
        public string Codice
        {
            get { return fCodice; }
            set { SetPropertyValue("Codice", ref fCodice, value); }
        }
        /// <summary>
        /// True for the document types that return goods.
        /// </summary>
        bool fReso;
        public bool Reso
        {
            get { return fReso; }
            set { SetPropertyValue("Reso", ref fReso, value); }
        }

        public TipiDocumento(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
    }
}
