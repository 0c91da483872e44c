/*
 * Maps an invoice row to an XPO object that persists only an integer key, which the database
 * generates on first save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Row of an invoice.
/// </summary>
public class InvoiceDetails : XPLiteObject {
    public InvoiceDetails(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    int fInvoiceDetailId;
    [Key(true)]
    public int InvoiceDetailId {
        get { return fInvoiceDetailId; }
        set { SetPropertyValue<int>(nameof(InvoiceDetailId), ref fInvoiceDetailId, value); }
    }
}
