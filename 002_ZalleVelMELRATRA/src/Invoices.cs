/*
 * Maps an invoice that can point at a receipt, a delivery document and a contact, each through its
 * own association, and lists the entrance goods that reference it. The Guid key is filled in by
 * XPO on save. Nothing in this class requires exactly one of ReceiptId or DeliveryDocumentId to be
 * set.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Invoice of a receipt or a delivery document.
/// </summary>
public class Invoices : XPLiteObject {
    public Invoices(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fInvoiceId;
    [Key(true)]
    public Guid InvoiceId {
        get { return fInvoiceId; }
        set { SetPropertyValue<Guid>(nameof(InvoiceId), ref fInvoiceId, value); }
    }

    /// <summary>
    /// Sized for 50 characters; null when no tax-free code applies.
    /// </summary>
    string fTaxFreeCode;
    [Size(50)]
    public string TaxFreeCode {
        get { return fTaxFreeCode; }
        set { SetPropertyValue<string>(nameof(TaxFreeCode), ref fTaxFreeCode, value); }
    }

    Receipts fReceiptId;
    [Association("InvoicesReferencesReceipts")]
    public Receipts ReceiptId {
        get { return fReceiptId; }
        set { SetPropertyValue<Receipts>(nameof(ReceiptId), ref fReceiptId, value); }
    }

    Contacts fContactId;
    [Association("InvoicesReferencesContacts")]
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }

    DeliveryDocuments fDeliveryDocumentId;
    [Association("InvoicesReferencesDeliveryDocuments")]
    public DeliveryDocuments DeliveryDocumentId {
        get { return fDeliveryDocumentId; }
        set { SetPropertyValue<DeliveryDocuments>(nameof(DeliveryDocumentId), ref fDeliveryDocumentId, value); }
    }

    /// <summary>
    /// Loaded on first access from EntranceGoods rows whose reference uses this association name.
    /// </summary>
    [Association("EntranceGoodsReferencesInvoices")]
    public XPCollection<EntranceGoods> EntranceGoodsCollection {
        get { return GetCollection<EntranceGoods>(nameof(EntranceGoodsCollection)); }
    }
}
