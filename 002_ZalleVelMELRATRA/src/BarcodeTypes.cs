/*
 * Maps a barcode type with a database-generated key and a code of up to 50 characters; no
 * collection of referring rows is declared here.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Kind of barcode.
/// </summary>
public class BarcodeTypes : XPLiteObject {
    public BarcodeTypes(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fBarcodeTypeId;
    [Key(true)]
    public int BarcodeTypeId {
        get { return fBarcodeTypeId; }
        set { SetPropertyValue<int>(nameof(BarcodeTypeId), ref fBarcodeTypeId, value); }
    }

    string fCode;
    [Size(50)]
    public string Code {
        get { return fCode; }
        set { SetPropertyValue<string>(nameof(Code), ref fCode, value); }
    }
}
