/*
 * Maps an attachment type with only a key, which the database generates on insert; a new instance
 * reads 0 until its unit of work commits it.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Type of an attachment.
/// </summary>
public class AttachmentTypes : XPLiteObject {
    public AttachmentTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fAttachmentTypeId;
    [Key(true)]
    public int AttachmentTypeId {
        get { return fAttachmentTypeId; }
        set { SetPropertyValue<int>(nameof(AttachmentTypeId), ref fAttachmentTypeId, value); }
    }
}
