/*
 * Maps a language row through DevExpress XPO: a short string key, a display name and a culture
 * code. It also exposes the countries and translations whose references point back to this row,
 * through two associations.
 */
using DevExpress.Xpo;
using System.Drawing;


namespace ZalleVel.MELRATRA
{
    public class Languages : XPLiteObject
    {
        // Fields...
        private string fLanguageId;
        private string fDisplayName;
        private string fCultureCode;

        public Languages(Session session) : base(session) { }
        public override void AfterConstruction() { base.AfterConstruction(); }
        /// <summary>
        /// The key is a string of at most five characters with no auto-generation. It must be
        /// assigned before the object is saved.
        /// </summary>
        [Size(5), Key]
        public string LanguageId
        {
            get { return fLanguageId; }
            set { base.SetPropertyValue(nameof(LanguageId), ref fLanguageId, value); }
        }
        /// <summary>
        /// DisplayName has no Size attribute, so XPO uses its default string column length.
        /// </summary>
        public string DisplayName
        {
            get { return fDisplayName; }
            set { base.SetPropertyValue(nameof(DisplayName), ref fDisplayName, value); }
        }
        [Size(20)]
        public string CultureCode
        {
            get { return fCultureCode; }
            set { base.SetPropertyValue(nameof(CultureCode), ref fCultureCode, value); }
        }
        /// <summary>
        /// XPO pairs each collection with the reference on the other class that carries the same
        /// association name.
        /// </summary>
        [Association("CountriesReferencesLanguages")]
        public XPCollection<Countries> CountriesCollection { get { return GetCollection<Countries>(nameof(CountriesCollection)); } }
        [Association("TranslationsReferencesLanguages")]
        public XPCollection<Translations> TranslationsCollection { get { return GetCollection<Translations>(nameof(TranslationsCollection)); } }

    }

}
