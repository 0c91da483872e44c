/*
 * Ties a receipt customer to a contact and to a tax identification record. Both links are one-way
 * foreign keys without Association attributes, so neither Contacts nor
 * FinancialIdentificationTaxpayers gets a collection of these rows. The Guid key is generated by
 * XPO on save.
 */
using DevExpress.Xpo;

namespace ZalleVel.MELRATRA;

/// <summary>
/// Customer of a receipt, with the tax identification printed on the document.
/// </summary>
public class DocumentCustomers : XPLiteObject {
    public DocumentCustomers(Session session) : base(session) { }

    public override void AfterConstruction() {
        base.AfterConstruction();
    }

    Guid fDocumentCustomerId;
    [Key(true)]
    public Guid DocumentCustomerId {
        get { return fDocumentCustomerId; }
        set { SetPropertyValue<Guid>(nameof(DocumentCustomerId), ref fDocumentCustomerId, value); }
    }

    Contacts fContactId;
    public Contacts ContactId {
        get { return fContactId; }
        set { SetPropertyValue<Contacts>(nameof(ContactId), ref fContactId, value); }
    }

    /// <summary>
    /// May be null when no tax identification is attached; nothing here requires one.
    /// </summary>
    FinancialIdentificationTaxpayers fFinancialIdentificationTaxpayer;
    public FinancialIdentificationTaxpayers FinancialIdentificationTaxpayer {
        get { return fFinancialIdentificationTaxpayer; }
        set { SetPropertyValue<FinancialIdentificationTaxpayers>(nameof(FinancialIdentificationTaxpayer), ref fFinancialIdentificationTaxpayer, value); }
    }
}
