/*
 * Persists a receipt status with an identity key and a code of up to 50 characters.
 * Receipts.StatusId points here without an association, so a status holds no list of its receipts.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Status of a receipt.
/// </summary>
public class ReceiptStatuses : XPLiteObject {
    public ReceiptStatuses(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fReceiptStatusId;
    [Key(true)]
    public int ReceiptStatusId {
        get { return fReceiptStatusId; }
        set { SetPropertyValue<int>(nameof(ReceiptStatusId), ref fReceiptStatusId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }
}
