/*
 * Maps a document type whose string key is not generated, so callers must set a unique value of at
 * most 50 characters before the first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Type of a receipt document.
/// </summary>
public class DocumentTypes : XPLiteObject {
    public DocumentTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    string fDocumentTypeId;
    [Key, Size(50)]
    public string DocumentTypeId {
        get { return fDocumentTypeId; }
        set { SetPropertyValue<string>(nameof(DocumentTypeId), ref fDocumentTypeId, value); }
    }
}
