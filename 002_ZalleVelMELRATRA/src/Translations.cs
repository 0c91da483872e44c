/*
 * Maps one translated text to a database row through XPO, where each row points at one Languages
 * object.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Translated text in a language.
/// </summary>
public class Translations : XPLiteObject {
    public Translations(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fTranslationId;
    [Key(true)]
    public int TranslationId {
        get { return fTranslationId; }
        set { SetPropertyValue<int>(nameof(TranslationId), ref fTranslationId, value); }
    }

    Languages fLanguageId;
    /// <summary>
    /// XPO keeps this reference in step with the collection on Languages that uses the same
    /// association name.
    /// </summary>
    [Association("TranslationsReferencesLanguages")]
    public Languages LanguageId {
        get { return fLanguageId; }
        set { SetPropertyValue<Languages>(nameof(LanguageId), ref fLanguageId, value); }
    }
}
