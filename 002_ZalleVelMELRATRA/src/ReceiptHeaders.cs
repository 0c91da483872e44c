/*
 * Persists a receipt header keyed by a Guid, with references to a store, a document customer, a
 * client typology and a fidelity card. None of these references declares an association, so each
 * is a one-way pointer to the referenced row. A receipt reaches its header only through
 * Receipts.Header.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Header of a receipt: its store, customer, customer typology and fidelity card.
/// </summary>
public class ReceiptHeaders : XPLiteObject {
    public ReceiptHeaders(Session session) : base(session) { }

    /// <summary>
    /// AfterConstruction runs only for newly created objects, not for ones loaded from the
    /// database, so defaults for new headers would be set here.
    /// </summary>
    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fReceiptHeaderId;
    /// <summary>
    /// With a generated Guid key, XPO supplies the value, so callers need not set it.
    /// </summary>
    [Key(true)]
    public Guid ReceiptHeaderId {
        get { return fReceiptHeaderId; }
        set { SetPropertyValue<Guid>(nameof(ReceiptHeaderId), ref fReceiptHeaderId, value); }
    }

    Stores fStoreId;
    public Stores StoreId {
        get { return fStoreId; }
        set { SetPropertyValue<Stores>(nameof(StoreId), ref fStoreId, value); }
    }

    DocumentCustomers fDocumentCustomer;
    public DocumentCustomers DocumentCustomer {
        get { return fDocumentCustomer; }
        set { SetPropertyValue<DocumentCustomers>(nameof(DocumentCustomer), ref fDocumentCustomer, value); }
    }

    StoreClientTypologies fStoreClientTypologyId;
    public StoreClientTypologies StoreClientTypologyId {
        get { return fStoreClientTypologyId; }
        set { SetPropertyValue<StoreClientTypologies>(nameof(StoreClientTypologyId), ref fStoreClientTypologyId, value); }
    }

    FidelityCards fFidelityCardId;
    public FidelityCards FidelityCardId {
        get { return fFidelityCardId; }
        set { SetPropertyValue<FidelityCards>(nameof(FidelityCardId), ref fFidelityCardId, value); }
    }
}
